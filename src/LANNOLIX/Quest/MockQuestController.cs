/*
 * Mock-mode quest controller in which every method throws NotImplementedException; only the
 * OnQuestsUpdated property works.
 */
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.Quest.Responses;

namespace LANNOLIX.Quest
{
    public class MockQuestController : IQuestController
    {
        public System.Action OnQuestsUpdated { get; set; }

        public IEnumerator RerollQuest(BaseQuestData questData, List<BaseQuestData> newQuests)
        {
            // These methods contain no yield, so they are ordinary methods, not iterators. They
            // throw as soon as they are called, before any coroutine runner steps them, unlike the
            // Kiosk versions.
            throw new System.NotImplementedException();
        }

        public IEnumerator RefreshQuests(List<BaseQuestData> newQuests)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerator CompleteQuest(BaseQuestData questData, CompleteQuestResponse responseReference)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerator GetActiveQuests(List<BaseQuestData> results, bool useCachedResults = false)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerator GetAllQuests(List<BaseQuestData> results)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerator Debug_SetActiveQuests(List<BaseQuestData> results)
        {
            throw new System.NotImplementedException();
        }
    }
}
