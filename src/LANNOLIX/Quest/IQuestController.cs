using System;
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.Quest.Responses;

namespace LANNOLIX.Quest
{
    /// <summary>
    /// Quest operations run as coroutines, so results arrive through list or response arguments
    /// filled in by the caller-supplied objects.
    /// </summary>
    public interface IQuestController
    {
        /// <summary>
        /// Settable delegate, so subscribers can replace each other; prefer combining handlers.
        /// </summary>
        Action OnQuestsUpdated { get; set; }

        /// <summary>
        /// The newQuests list receives the quests that replace the rerolled one.
        /// </summary>
        IEnumerator RerollQuest(BaseQuestData questData, List<BaseQuestData> newQuests);

        IEnumerator RefreshQuests(List<BaseQuestData> newQuests);

        /// <summary>
        /// The outcome is written into responseReference rather than returned, since coroutines
        /// cannot return values.
        /// </summary>
        IEnumerator CompleteQuest(BaseQuestData questData, CompleteQuestResponse responseReference);

        /// <summary>
        /// Get the active availableQuests and save them into the out results.
        /// </summary>
        /// <param name="results">Result list.</param>
        /// <param name="useCachedResults"> Don't use timeout for available quests, just get the
        /// last values </param>
        IEnumerator GetActiveQuests(List<BaseQuestData> results, bool useCachedResults = false);

        IEnumerator GetAllQuests(List<BaseQuestData> results);

        IEnumerator Debug_SetActiveQuests(List<BaseQuestData> results);
    }
}
