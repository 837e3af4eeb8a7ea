// Stand-in for the engine's DownloadHandlerBuffer: buffers the response body in memory.
namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
}
