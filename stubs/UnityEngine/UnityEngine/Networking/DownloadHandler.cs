// Stand-in for the engine's DownloadHandler: holds the response body of a UnityWebRequest.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] received;
        public string text => received == null ? null : Encoding.UTF8.GetString(received);
    }
}
