using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using RainierClientSDK.source.Inbox;
using SharedLogicUtils.source.DataTypes.Inbox;
using UnityEngine;
using ErrorResponse = Platform.Sdk.Models.ErrorResponse;
using InboxMessageInfo = Platform.Sdk.Models.Inbox.InboxMessageInfo;

namespace LANNOLIX.Inbox
{
    public class DefaultInboxController : IInboxController
    {
        private const bool VERBOSE_LOGGING = false;
        private const float _secondsUntilNextUpdate = 10f;

        private List<Action<List<InboxResponse>>> _onCacheUpdateListeners = new List<Action<List<InboxResponse>>>();
        private readonly Queue<string> _requestQueue = new Queue<string>();
        private Dictionary<string, InboxResponse> _lastInboxResponses = new Dictionary<string, InboxResponse>();
        private float _secondsRemainingUntilUpdate;
        private bool _cacheIsUpdating;

        //  Interface implementations
        public void AddCacheUpdateListener(Action<List<InboxResponse>> listener)
        {
            if (listener != null && !_onCacheUpdateListeners.Contains(listener))
            {
                _onCacheUpdateListeners.Add(listener);
            }
        }

        public void RemoveCacheUpdateListener(Action<List<InboxResponse>> listener)
        {
            if(listener != null)
            {
                int listenerIndex = _onCacheUpdateListeners.IndexOf(listener);
                if(listenerIndex >= 0)
                {
                    _onCacheUpdateListeners.RemoveAt(listenerIndex);
                }
            }
        }

        public void ClearCacheUpdateListeners()
        {
            _onCacheUpdateListeners.Clear();
        }

        public bool IsPerformingWork()
        {
            return _requestQueue.Count > 0;
        }

        public IEnumerator UpdateCache()
        {
            while(true)
            {
                string paginationKey = "";

                _cacheIsUpdating = true;

                //  Wait until IsPerformingWork() is finished
                while (IsPerformingWork()) { yield return null; }

                _lastInboxResponses.Clear();
                do 
                {
                    InboxResponse response = new InboxResponse();
                    yield return GetLatestMessages(paginationKey, response);
                    _lastInboxResponses[paginationKey] = response;
                    paginationKey = response.GetPaginationKey();
                } while(!string.IsNullOrEmpty(paginationKey) && paginationKey != "");

                _cacheIsUpdating = false;

                //  Pause for the specified seconds...
                _secondsRemainingUntilUpdate = _secondsUntilNextUpdate;
                while (_secondsRemainingUntilUpdate > 0f)
                {
                    _secondsRemainingUntilUpdate -= Time.deltaTime;
                    yield return null;
                }

                //  ...then notify listeners.
                yield return null; //  Wait a frame to let things update nicely
                NotifyCacheUpdateListeners();
            }
        }

        public List<InboxResponse> GetCachedInboxResponses()
        {
            List<InboxResponse> inboxResponses = new List<InboxResponse>();
            string currentPaginationKey = "";
            do
            {
                InboxResponse cached = GetCachedInboxResponse(currentPaginationKey);
                if (cached != null)
                {
                    inboxResponses.Add(cached);
                    currentPaginationKey = cached.GetPaginationKey();
                }
                else
                {
                    //  The next page is not cached yet, e.g. during a refresh
                    break;
                }
            } while (!string.IsNullOrEmpty(currentPaginationKey) && currentPaginationKey != "");
            return inboxResponses;
        }


        public IEnumerator UpdateCachedMessages()
        {
            //  Set the time remaining so that the timer loop will
            //  be expired.
            _secondsRemainingUntilUpdate = -1f;
            //  Counted as updating until the cache loop has refreshed
            _cacheIsUpdating = true;

            //  Wait a frame to let the cache loop pick up the timer
            yield return null;

            //  Wait until the cache no longer updating
            while (_cacheIsUpdating)
            {
                yield return null;
            }
        }

        public IEnumerator GetLatestMessages(string paginationKey, InboxResponse refInboxResponse)
        {
            var processGUID = Guid.NewGuid();
            string id = $"GetLatestMessage() {processGUID}";
            _requestQueue.Enqueue(id);
            VerboseLog($"Enqueue {id}", RainierLogType.INBOX);

            //  Wait until this request is first in line
            while (_requestQueue.Peek() != id)
            {
                VerboseLog($"<color=yellow>InboxManager.GetLatestMessages() {processGUID} waiting its turn.</color>", RainierLogType.REQUESTQUEUE);
                yield return null;
            }

            Task<InboxResponse> task = RainierClientSDK.source.Inbox.Inbox.LatestInboxMessagesAsync(paginationKey, OnError);
            while (!task.IsCompleted)
            {
                yield return null;
            }

            //  Yay, done with the request!
            VerboseLog($"Dequeue {id}", RainierLogType.INBOX);
            _requestQueue.Dequeue();

            if (task.Result != null)
            {
                task.Result.Copy(refInboxResponse);
            }
            else
            {
                refInboxResponse.responseType = ResponseType.GetLatestMessages;
                refInboxResponse.status = Status.BAD_RESULT;
                refInboxResponse.message = "Inbox Service Returned a null response";
            }
        }

        public IEnumerator GetMessageById(string messageId, InboxResponse refInboxResponse)
        {
            var processGUID = Guid.NewGuid();
            string id = $"GetMessageById() {processGUID}";
            _requestQueue.Enqueue(id);
            VerboseLog($"Enqueue {id}", RainierLogType.INBOX);

            //  Wait until this request is first in line
            while (_requestQueue.Peek() != id)
            {
                VerboseLog($"<color=yellow>InboxManager.GetMessageById() {processGUID} waiting its turn.</color>", RainierLogType.REQUESTQUEUE);
                yield return null;
            }
            Task<InboxResponse> task = RainierClientSDK.source.Inbox.Inbox.GetInboxMessageById(messageId, OnError);
            while (!task.IsCompleted)
            {
                yield return null;
            }

            //  Yay, done with the request!
            VerboseLog($"Dequeue {id}", RainierLogType.INBOX);
            _requestQueue.Dequeue();

            if (task.Result != null)
            {
                task.Result.Copy(refInboxResponse);
            }
            else
            {
                refInboxResponse.responseType = ResponseType.GetMessageById;
                refInboxResponse.status = Status.BAD_RESULT;
                refInboxResponse.message = "Inbox Service Returned a null response";
            }
        }

        public IEnumerator MarkMessageAsReceived(string messageId, InboxResponse refInboxResponse)
        {
            var processGUID = Guid.NewGuid();
            string id = $"MarkMessageAsReceived() {processGUID}";
            _requestQueue.Enqueue(id);
            VerboseLog($"Enqueue {id}", RainierLogType.INBOX);

            //  Wait until this request is first in line
            while (_requestQueue.Peek() != id)
            {
                VerboseLog($"<color=yellow>InboxManager.MarkMessageAsReceived() {processGUID} waiting its turn.</color>", RainierLogType.REQUESTQUEUE);
                yield return null;
            }

            //  Lets find the matching cached inbox response
            foreach (var cachedResponse in _lastInboxResponses)
            {
                bool found = false;
                foreach (InboxMessageInfo message in cachedResponse.Value.GetInboxData())
                {
                    if (message == null) break;

                    if (message.messageId == messageId)
                    {
                        found = true;
                        message.receivedOn = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                        NotifyCacheUpdateListeners();
                        break;
                    }
                }
            
                if (found) break;
            }
            
            Task<InboxResponse> task = RainierClientSDK.source.Inbox.Inbox.MarkMessageRecieved(messageId, OnError);
            while (!task.IsCompleted)
            {
                yield return null;
            }

            //  Yay, done with the request!
            VerboseLog($"Dequeue {id}", RainierLogType.INBOX);
            _requestQueue.Dequeue();

            if (task.Result != null)
            {
                task.Result.Copy(refInboxResponse);
            }
            else
            {
                refInboxResponse.responseType = ResponseType.MarkAsReceived;
                refInboxResponse.status = Status.BAD_RESULT;
                refInboxResponse.message = "Inbox Service Returned a null response";
            }
        }

        public IEnumerator MarkMessageAsSeen(string messageId, InboxResponse refInboxResponse)
        {
            var processGUID = Guid.NewGuid();
            string id = $"MarkMessageAsSeen() {processGUID}";
            _requestQueue.Enqueue(id);
            VerboseLog($"Enqueue {id}", RainierLogType.INBOX);

            //  Wait until this request is first in line
            while (_requestQueue.Peek() != id)
            {
                VerboseLog($"<color=yellow>InboxManager.MarkMessageAsSeen() {processGUID} waiting its turn.</color>", RainierLogType.REQUESTQUEUE);
                yield return null;
            }

            Task<InboxResponse> task = RainierClientSDK.source.Inbox.Inbox.MarkMessageSeen(messageId, OnError);
            while (!task.IsCompleted)
            {
                yield return null;
            }

            //  Yay, done with the request!
            VerboseLog($"Dequeue {id}", RainierLogType.INBOX);
            _requestQueue.Dequeue();

            if (task.Result != null)
            {
                task.Result.Copy(refInboxResponse);
            }
            else
            {
                refInboxResponse.responseType = ResponseType.MarkAsSeen;
                refInboxResponse.status = Status.BAD_RESULT;
                refInboxResponse.message = "Inbox Service Returned a null response";
            }
        }

        public void SendSelfFakeInboxMessage(InboxMessageInfo inboxMessageInfo)
        {
            // No-op for USER
        }

        //  Private methods
        private void NotifyCacheUpdateListeners()
        {
            List<InboxResponse> inboxResponses = GetCachedInboxResponses();
            for (int i = _onCacheUpdateListeners.Count - 1; i >= 0; i--)
            {
                var listener = _onCacheUpdateListeners[i];
                listener?.Invoke(inboxResponses);
            }
        }

        private InboxResponse GetCachedInboxResponse(string withPaginationKey)
        {
            InboxResponse copy = null;
            if (_lastInboxResponses.TryGetValue(withPaginationKey, out InboxResponse original))
            {
                copy = new InboxResponse();
                original.Copy(copy);
            }
            return copy;
        }

        private void OnError(ErrorResponse response)
        {
        }

        private void VerboseLog(string message, RainierLogType logType)
        {
#if VERBOSE_LOGGING
            InboxManager.VerboseLog(message, logType);
#endif     
        }
    }
}
