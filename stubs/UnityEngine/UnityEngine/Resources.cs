// Stand-in for the engine's Resources: assets by path, registered by the host with EngineHost.AddResource.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.TryGetValue(path, out var a) && a ? a : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}
