/*
 * Inbox controller for Mock mode in which every interface member throws NotImplementedException,
 * so picking it fails on the first call. None of the IEnumerator members contain a yield, so they
 * throw as soon as they are called rather than when a coroutine first steps them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes.Inbox;
using InboxMessageInfo = Platform.Sdk.Models.Inbox.InboxMessageInfo;

namespace LANNOLIX.Inbox
{
    public class MockInboxController : IInboxController
    {
        /// <summary>
        /// Even registering a listener throws, so setup code that adds listeners cannot run against
        /// this controller.
        /// </summary>
        public void AddCacheUpdateListener(Action<List<InboxResponse>> listener)
        {
            throw new NotImplementedException();
        }

        public void RemoveCacheUpdateListener(Action<List<InboxResponse>> listener)
        {
            throw new NotImplementedException();
        }

        public void ClearCacheUpdateListeners()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This status query throws as well, so a loop that polls for pending work stops at its
        /// first check.
        /// </summary>
        public bool IsPerformingWork()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws at the call itself, before any enumerator exists that could be passed on as a
        /// coroutine.
        /// </summary>
        public IEnumerator UpdateCache()
        {
            throw new NotImplementedException();
        }

        public List<InboxResponse> GetCachedInboxResponses()
        {
            throw new NotImplementedException();
        }

        public IEnumerator UpdateCachedMessages()
        {
            throw new NotImplementedException();
        }

        public IEnumerator GetLatestMessages(string paginationKey, InboxResponse refInboxResponse)
        {
            throw new NotImplementedException();
        }

        public IEnumerator GetMessageById(string messageId, InboxResponse refInboxResponse)
        {
            throw new NotImplementedException();
        }

        public IEnumerator MarkMessageAsReceived(string messageId, InboxResponse refInboxResponse)
        {
            throw new NotImplementedException();
        }

        public IEnumerator MarkMessageAsSeen(string messageId, InboxResponse refInboxResponse)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The kiosk controller ignores this call, but this one throws.
        /// </summary>
        public void SendSelfFakeInboxMessage(InboxMessageInfo inboxMessageInfo)
        {
            throw new NotImplementedException();
        }
    }
}
