using System;
using System.Net.Http;

namespace LANNOLIX.Telemetry
{
    public static class HttpClientHelper
    {
        public static HttpClient client { get; private set; } = new HttpClient();

        /// <summary>
        /// A HttpClient's base address is fixed after its first request, so a new address gets a new client.
        /// </summary>
        public static void SetBaseAddress(string address)
        {
            var uri = new Uri(address.EndsWith("/") ? address : address + "/");
            if (uri != client.BaseAddress)
            {
                client = new HttpClient { BaseAddress = uri };
            }
        }
    }
}
