// Stand-in for the engine's SceneManager: scenes the host registers with a builder; loads run at the next frame step and fire activeSceneChanged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal sealed class SceneInfo { public int handle; public string name; }

        static readonly List<SceneInfo> scenes = new List<SceneInfo>();
        static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static readonly List<(string name, AsyncOperation op)> loads = new List<(string, AsyncOperation)>();
        static int nextHandle;
        internal static int activeHandle;
        internal static int DontDestroyHandle;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static SceneInfo Info(int handle) => scenes.FirstOrDefault(s => s.handle == handle);
        static SceneInfo NewScene(string name)
        {
            var s = new SceneInfo { handle = ++nextHandle, name = name };
            scenes.Add(s);
            return s;
        }

        public static Scene GetActiveScene() => new Scene(activeHandle);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid()) return false;
            var old = GetActiveScene();
            activeHandle = scene.handle;
            if (old != scene) activeSceneChanged?.Invoke(old, scene);
            return true;
        }

        /// <summary>
        /// A name with no registered builder still loads an empty scene here, unlike Unity, which
        /// logs an error and returns null for a scene missing from the build.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            loads.Add((sceneName, op));
            return op;
        }

        static void Load(string name, AsyncOperation op)
        {
            foreach (var s in scenes.Where(s => s.handle != DontDestroyHandle).ToArray())
            {
                foreach (var go in new Scene(s.handle).GetRootGameObjects()) EngineHost.DestroyNow(go);
                if (s.handle != activeHandle) scenes.Remove(s);
            }
            var old = GetActiveScene();
            var scene = NewScene(name);
            var build = buildList.FirstOrDefault(b => b.name == name).build;
            activeHandle = scene.handle;
            if (build != null) EngineHost.Build(build);
            // Only activeSceneChanged fires here, while Unity also raises sceneUnloaded and
            // sceneLoaded during a load.
            activeSceneChanged?.Invoke(old, new Scene(scene.handle));
            scenes.Remove(Info(old.handle));
            op.Complete();
        }

        internal static void ProcessLoads()
        {
            var due = loads.ToArray();
            loads.Clear();
            foreach (var l in due) Load(l.name, l.op);
        }

        internal static void Register(string name, Action build)
        {
            buildList.RemoveAll(b => b.name == name);
            buildList.Add((name, build));
        }

        internal static void Activate(string name) => SetActiveScene(new Scene((scenes.FirstOrDefault(x => x.name == name) ?? NewScene(name)).handle));

        internal static void Reset()
        {
            scenes.Clear(); buildList.Clear(); loads.Clear();
            activeSceneChanged = null;
            DontDestroyHandle = NewScene("DontDestroyOnLoad").handle;
            activeHandle = NewScene("Main").handle;
        }

        static SceneManager() => Reset();
    }
}
