// Stand-in for the game's server SDK: the inbox service over RainierClientSDK.ServerState.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Platform.Sdk.Models;
using Platform.Sdk.Models.Inbox;
using SharedLogicUtils.source.DataTypes.Inbox;

namespace RainierClientSDK.source.Inbox
{
    public static class Inbox
    {
        private static List<InboxMessageInfo> Messages => ServerState.Current.inbox.messages;

        public static Task<InboxResponse> LatestInboxMessagesAsync(string paginationKey, Action<ErrorResponse> onError)
        {
            var pageSize = Math.Max(1, ServerState.Current.inbox.pageSize);
            int.TryParse(paginationKey, out var start);
            var sorted = new List<InboxMessageInfo>(Messages);
            sorted.Sort((a, b) => b.sentOn.CompareTo(a.sentOn));
            var page = new List<InboxMessageInfo>();
            for (var i = start; i < sorted.Count && i < start + pageSize; i++) page.Add(ServerState.Copy(sorted[i]));
            var next = start + pageSize < sorted.Count ? (start + pageSize).ToString() : "";
            return Task.FromResult(Answer(ResponseType.GetLatestMessages, page, next));
        }

        public static Task<InboxResponse> GetInboxMessageById(string messageId, Action<ErrorResponse> onError) =>
            Task.FromResult(Change(ResponseType.GetMessageById, messageId, onError, m => { }));

        public static Task<InboxResponse> MarkMessageRecieved(string messageId, Action<ErrorResponse> onError) =>
            Task.FromResult(Change(ResponseType.MarkAsReceived, messageId, onError, m => { if (m.receivedOn == 0) m.receivedOn = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }));

        public static Task<InboxResponse> MarkMessageSeen(string messageId, Action<ErrorResponse> onError) =>
            Task.FromResult(Change(ResponseType.MarkAsSeen, messageId, onError, m => { if (m.seenOn == 0) m.seenOn = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }));

        private static InboxResponse Change(ResponseType type, string messageId, Action<ErrorResponse> onError, Action<InboxMessageInfo> change)
        {
            var message = Messages.Find(m => m.messageId == messageId);
            if (message == null)
            {
                onError?.Invoke(new ErrorResponse());
                return null;
            }
            change(message);
            return Answer(type, new List<InboxMessageInfo> { ServerState.Copy(message) }, "");
        }

        private static InboxResponse Answer(ResponseType type, List<InboxMessageInfo> messages, string paginationKey)
        {
            return new InboxResponse { responseType = type, status = Status.OK, inboxData = messages, paginationKey = paginationKey };
        }
    }
}
