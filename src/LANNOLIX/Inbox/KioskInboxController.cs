using System;
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes.Inbox;
using UnityEngine;
using InboxMessageInfo = Platform.Sdk.Models.Inbox.InboxMessageInfo;

namespace LANNOLIX.Inbox
{
    /// <summary>
    /// Kiosk mode has no inbox: every call returns at once, listeners are never stored or called,
    /// and the cache stays empty.
    /// </summary>
    public class KioskInboxController : IInboxController
    {
        //  Interface Implementations
        public void AddCacheUpdateListener(Action<List<InboxResponse>> listener)
        {
            // No-op for KIOSK
        }

        public void RemoveCacheUpdateListener(Action<List<InboxResponse>> listener)
        {
            // No-op for KIOSK
        }

        public void ClearCacheUpdateListeners()
        {
            // No-op for KIOSK
        }

        /// <summary>
        /// Always false, so callers waiting on work never block in kiosk mode.
        /// </summary>
        public bool IsPerformingWork()
        {
            // No-op for KIOSK
            return false;
        }

        public IEnumerator UpdateCache()
        {
            // No-op for KIOSK
            yield break;
        }

        /// <summary>
        /// Returns a new empty list rather than null, so callers can iterate without a check.
        /// </summary>
        public List<InboxResponse> GetCachedInboxResponses()
        {
            // No-op for KIOSK
            return new List<InboxResponse>();
        }

        public IEnumerator UpdateCachedMessages()
        {
            // No-op for KIOSK
            yield break;
        }

        /// <summary>
        /// The response object is left untouched, so callers must not read a status from it in
        /// kiosk mode.
        /// </summary>
        public IEnumerator GetLatestMessages(string paginationKey, InboxResponse refInboxResponse)
        {
            // No-op for KIOSK
            yield break;
        }

        public IEnumerator GetMessageById(string messageId, InboxResponse refInboxResponse)
        {
            // No-op for KIOSK
            yield break;
        }

        public IEnumerator MarkMessageAsReceived(string messageId, InboxResponse refInboxResponse)
        {
            // No-op for KIOSK
            yield break;
        }

        public IEnumerator MarkMessageAsSeen(string messageId, InboxResponse refInboxResponse)
        {
            // No-op for KIOSK
            yield break;
        }

        public void SendSelfFakeInboxMessage(InboxMessageInfo inboxMessageInfo)
        {
            // No-op for KIOSK
        }
    }
}
