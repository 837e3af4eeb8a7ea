// Stand-in for the engine's Scene: a handle to a loaded scene of the SceneManager.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int handle) { this.handle = handle; }
        public int handle { get; }
        public string name => SceneManager.Info(handle)?.name;
        public bool IsValid() => SceneManager.Info(handle) != null;
        /// <summary>
        /// Returns an empty array for a scene that is not loaded, unlike Unity, which throws.
        /// </summary>
        public GameObject[] GetRootGameObjects() { var h = handle; return EngineHost.world.Where(g => g && !g.IsAsset && g.transform.parent == null && g.sceneHandle == h).ToArray(); }

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }
}
