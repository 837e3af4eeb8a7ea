/*
 * Builds one HTTP request up front and sends it through a client shared by all instances when the
 * Send coroutine is iterated. The coroutine waits on the async Run and only then sets isDone. Run
 * records the status code and stores an error text for a non-success status or any thrown
 * exception, which makes isSuccess false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace LANNOLIX.NetworkSystem
{
    /// <summary>
    /// One REST request, run as a coroutine; afterwards it holds the answer.
    /// </summary>
    public class RestWorkerBase
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly HttpRequestMessage request;

        public bool isDone { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isSuccess { get { return isDone && error == null; } }

        public RestWorkerBase(HttpMethod method, string url, string jsonBody = null, IDictionary<string, string> headers = null)
        {
            request = new HttpRequestMessage(method, url);
            if (jsonBody != null)
            {
                request.Content = new StringContent(jsonBody, Encoding.UTF8, "application/json");
            }
            // A null headers argument becomes an empty map, so the loop runs zero times.
            foreach (var header in headers ?? new Dictionary<string, string>())
            {
                request.Headers.Add(header.Key, header.Value);
            }
        }

        public IEnumerator Send()
        {
            yield return Run().AsIEnumerator();
            isDone = true;
        }

        private async Task Run()
        {
            try
            {
                using (var response = await client.SendAsync(request))
                {
                    responseCode = (long)response.StatusCode;
                    if (!response.IsSuccessStatusCode)
                    {
                        // For example, a 404 response yields the error "404 Not Found".
                        error = responseCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                // When an exception is thrown, responseCode keeps its default of 0.
                error = e.Message;
            }
        }
    }
}
