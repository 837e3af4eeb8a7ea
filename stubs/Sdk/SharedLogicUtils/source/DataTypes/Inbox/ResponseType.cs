// Stands in for the maker's shared logic library: which inbox call an answer belongs to.
namespace SharedLogicUtils.source.DataTypes.Inbox
{
    public enum ResponseType { GetLatestMessages, GetMessageById, MarkAsReceived, MarkAsSeen }
}
