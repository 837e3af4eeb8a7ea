// Stands in for the maker's shared logic library: the answer of an inbox call (one page of messages).
using System.Collections.Generic;
using Platform.Sdk.Models.Inbox;

namespace SharedLogicUtils.source.DataTypes.Inbox
{
    public class InboxResponse
    {
        public ResponseType responseType;
        public Status status;
        public string message;
        public List<InboxMessageInfo> inboxData = new List<InboxMessageInfo>();
        public string paginationKey;

        public string GetPaginationKey() => paginationKey;

        public List<InboxMessageInfo> GetInboxData() => inboxData;

        public void Copy(InboxResponse target)
        {
            target.responseType = responseType;
            target.status = status;
            target.message = message;
            target.inboxData = inboxData == null ? null : new List<InboxMessageInfo>(inboxData);
            target.paginationKey = paginationKey;
        }
    }
}
