// Stand-in for the engine's UnityWebRequest: a GET request sent with HttpClient; its operation completes on the frame after the reply arrives.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        string url;

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        // Releases the downloaded bytes, as the engine frees the request's buffers.
        public void Dispose() => downloadHandler.received = null;

        /// <summary>
        /// Unlike Unity, which returns a UnityWebRequestAsyncOperation completed on the main
        /// thread, this stub returns a plain AsyncOperation, completed on the captured context or,
        /// when there is none, on a thread-pool thread.
        /// </summary>
        public AsyncOperation SendWebRequest()
        {
            var op = new AsyncOperation();
            var context = SynchronizationContext.Current;
            Send().ContinueWith(_ =>
            {
                if (context != null) context.Post(__ => op.Complete(), null); else op.Complete();
            });
            return op;
        }

        async Task Send()
        {
            try
            {
                var message = new HttpRequestMessage(HttpMethod.Get, url);
                foreach (var h in headers) message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var response = await client.SendAsync(message).ConfigureAwait(false);
                downloadHandler.received = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
        }
    }
}
