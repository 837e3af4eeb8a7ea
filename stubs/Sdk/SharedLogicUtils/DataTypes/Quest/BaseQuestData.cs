// Stands in for the maker's shared logic library: an active quest of a player.
using System.Collections.Generic;

namespace SharedLogicUtils.DataTypes.Quest
{
    public class BaseQuestData
    {
        public string questEntryId;
        public string questName;
        public string questRewardItemSetId;
        public List<QuestGoalCondition> questGoalConditions = new List<QuestGoalCondition>();

        public bool GetIsQuestComplete()
        {
            foreach (var c in questGoalConditions)
                if (c.trackedAmountTotal < c.goalAmount) return false;
            return true;
        }
    }
}
