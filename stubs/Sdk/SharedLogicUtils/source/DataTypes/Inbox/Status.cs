// Stands in for the maker's shared logic library: result status of an inbox call.
namespace SharedLogicUtils.source.DataTypes.Inbox
{
    public enum Status { OK, BAD_RESULT }
}
