/*
 * Kiosk-mode quest controller whose coroutines are iterators that end on their first step. Callers
 * therefore finish at once, with the passed lists and the response reference left unchanged.
 * OnQuestsUpdated can be assigned, but nothing in this class invokes it.
 */
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.Quest.Responses;

namespace LANNOLIX.Quest
{
    public class KioskQuestController : IQuestController
    {
        public System.Action OnQuestsUpdated { get; set; }

        public IEnumerator RerollQuest(BaseQuestData questData, List<BaseQuestData> newQuests)
        {
            yield break;
        }

        public IEnumerator RefreshQuests(List<BaseQuestData> newQuests)
        {
            yield break;
        }

        public IEnumerator CompleteQuest(BaseQuestData questData, CompleteQuestResponse responseReference)
        {
            yield break;
        }

        public IEnumerator GetActiveQuests(List<BaseQuestData> results, bool useCachedResults = false)
        {
            yield break;
        }

        public IEnumerator GetAllQuests(List<BaseQuestData> results)
        {
            yield break;
        }

        public IEnumerator Debug_SetActiveQuests(List<BaseQuestData> results)
        {
            yield break;
        }
    }
}
