// Stands in for the maker's shared logic library: one goal of a quest.
namespace SharedLogicUtils.DataTypes.Quest
{
    public class QuestGoalCondition
    {
        public string questGoalAction;
        public int goalAmount;
        public int trackedAmountTotal;
    }
}
