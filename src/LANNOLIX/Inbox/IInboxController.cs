/*
 * Contract for an inbox message cache. Registered listeners take a List<InboxResponse>, and the
 * coroutine fetch and mark methods write into a caller-supplied InboxResponse instead of returning
 * a value.
 */
using Platform.Sdk.Models.Inbox;
using SharedLogicUtils.source.DataTypes.Inbox;
using System;
using System.Collections;
using System.Collections.Generic;

namespace LANNOLIX.Inbox
{
  public interface IInboxController
  {
    void AddCacheUpdateListener(Action<List<InboxResponse>> listener);
    void RemoveCacheUpdateListener(Action<List<InboxResponse>> listener);
    void ClearCacheUpdateListeners();
    bool IsPerformingWork();
    /// <summary>
    /// UpdateCache and UpdateCachedMessages are coroutines, while GetCachedInboxResponses returns
    /// the cached list synchronously.
    /// </summary>
    IEnumerator UpdateCache();
    List<InboxResponse> GetCachedInboxResponses();
    IEnumerator UpdateCachedMessages();
    IEnumerator GetLatestMessages(string paginationKey, InboxResponse refInboxResponse);
    IEnumerator GetMessageById(string messageId, InboxResponse refInboxResponse);
    IEnumerator MarkMessageAsReceived(string messageId, InboxResponse refInboxResponse);
    IEnumerator MarkMessageAsSeen(string messageId, InboxResponse refInboxResponse);
    void SendSelfFakeInboxMessage(InboxMessageInfo inboxMessageInfo);
  }
}
