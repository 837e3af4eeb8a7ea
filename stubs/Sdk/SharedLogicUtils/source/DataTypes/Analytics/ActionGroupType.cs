// Stands in for the maker's shared logic library: why an inventory change happened, for analytics.
namespace SharedLogicUtils.source.DataTypes.Analytics
{
    public enum ActionGroupType { Gameplay_Quest_Complete, MIGRATION, SCRIPT_PROCESS, ExpansionChallenge_Purchase }
}
