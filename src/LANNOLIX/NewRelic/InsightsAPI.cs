/*
 * Sends analytics events as a JSON array in a POST with an insert-key header. Events go either one
 * at a time or as a batch built from a priority queue. Post runs the send on the persistent
 * unmanaged runner; PostYield and SendPostQueueYield are for callers that drive the coroutine
 * themselves. Each event becomes a payload of its attributes plus eventType, and the Default
 * option adds app version and platform. After Dispose, sends end without a request and the queue
 * is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using LANNOLIX.Commands;
using LANNOLIX.Coroutines;
using LANNOLIX.NetworkSystem;
using Newtonsoft.Json;
using UnityEngine;

namespace LANNOLIX.NewRelic
{
    /// <summary>
    /// Posts events to the insights collector at uri, authorised by the insert key.
    /// </summary>
    public class InsightsAPI : IDisposable
    {
        private readonly string key;
        private readonly string uri;
        private readonly List<KeyValuePair<int, IInsightsEvent>> postQueue = new List<KeyValuePair<int, IInsightsEvent>>();
        private bool disposed;

        public InsightsAPI(string key, string uri)
        {
            this.key = key;
            this.uri = uri;
        }

        public void Post(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.None)
        {
            AnywhereCoroutine.Instance.unmanaged.StartCoroutine(PostYield(evt, onComplete, postOptions));
        }

        /// <summary>
        /// Priority 2 events are sent ahead of priority 1 ones.
        /// </summary>
        public void AddToPostQueue(IInsightsEvent evt, int priority = 1)
        {
            postQueue.Add(new KeyValuePair<int, IInsightsEvent>(priority, evt));
        }

        public IEnumerator PostYield(IInsightsEvent evt, IParamCommand<RestWorkerBase> onComplete = null, PostOptions postOptions = PostOptions.None)
        {
            yield return Send(new[] { ToPayload(evt, postOptions) }, onComplete);
        }

        public IEnumerator SendPostQueueYield()
        {
            // OrderByDescending is stable, so equal priorities keep insertion order: entries 1:A,
            // 2:B, 1:C go out as B, A, C. Queued events always get PostOptions.Default.
            var events = postQueue.OrderByDescending(entry => entry.Key).Select(entry => ToPayload(entry.Value, PostOptions.Default)).ToArray();
            // The queue is emptied before sending, so events added while the request runs wait for
            // the next call, and a failed batch is not retried.
            postQueue.Clear();
            if (events.Length > 0)
            {
                yield return Send(events, null);
            }
        }

        public void Dispose()
        {
            disposed = true;
            postQueue.Clear();
        }

        private static IDictionary<string, object> ToPayload(IInsightsEvent evt, PostOptions postOptions)
        {
            var payload = new Dictionary<string, object>(evt.attributes);
            // eventType is written after the attributes are copied, so it overrides an attribute
            // with that key.
            payload["eventType"] = evt.eventType;
            if (postOptions == PostOptions.Default)
            {
                payload["appVersion"] = Application.version;
                payload["platform"] = Application.platform.ToString();
            }
            return payload;
        }

        private IEnumerator Send(IDictionary<string, object>[] events, IParamCommand<RestWorkerBase> onComplete)
        {
            if (disposed)
            {
                yield break;
            }
            var worker = new RestWorkerBase(HttpMethod.Post, uri, JsonConvert.SerializeObject(events), new Dictionary<string, string> { { "X-Insert-Key", key } });
            yield return worker.Send();
            if (!worker.isSuccess)
            {
                Debug.LogWarning("Insights post to " + uri + " failed: " + worker.error);
            }
            onComplete?.Execute(worker);
        }
    }
}
