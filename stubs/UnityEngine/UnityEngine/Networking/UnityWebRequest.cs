// Stand-in for the engine's UnityWebRequest: an HTTP request sent with HttpClient; its operation completes on the frame after the reply arrives.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        static readonly HttpClient client = new HttpClient();
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public DownloadHandler downloadHandler { get; set; }
        public Result result { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri, downloadHandler = new DownloadHandlerBuffer() };

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation(this);
            var context = SynchronizationContext.Current;
            Send().ContinueWith(_ =>
            {
                isDone = true;
                if (context != null) context.Post(__ => op.Complete(), null); else op.Complete();
            });
            return op;
        }

        async Task Send()
        {
            try
            {
                var message = new HttpRequestMessage(new HttpMethod(method), url);
                foreach (var h in headers) message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var response = await client.SendAsync(message).ConfigureAwait(false);
                responseCode = (long)response.StatusCode;
                var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (downloadHandler != null) downloadHandler.received = body;
                if (response.IsSuccessStatusCode) result = Result.Success;
                else { result = Result.ProtocolError; error = $"HTTP/1.1 {responseCode} {response.ReasonPhrase}"; }
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.InnerException?.Message ?? e.Message;
            }
        }
    }
}
