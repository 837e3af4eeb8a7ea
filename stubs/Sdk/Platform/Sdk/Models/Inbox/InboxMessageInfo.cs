// Stand-in for the game's server SDK (inbox message model).
namespace Platform.Sdk.Models.Inbox
{
    public class InboxMessageInfo
    {
        public string messageId;
        public long sentOn;
        public long receivedOn;
        public long seenOn;
    }
}
