// Stand-in for the engine's player loop: the host (example, tests) builds scenes, steps frames and sets input through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static UnitySynchronizationContext sync = new UnitySynchronizationContext();
        static int suspend;

        static EngineHost() => InstallContext();
        static void InstallContext() { if (SynchronizationContext.Current != sync) SynchronizationContext.SetSynchronizationContext(sync); }

        public static void Reset()
        {
            foreach (var go in world.ToArray()) if (go && go.transform.parent == null) DestroyNow(go);
            world.Clear();
            destroyQueue.Clear();
            pendingAwake.Clear();
            Coroutines.all.Clear();
            PlayerPrefs.Clear();
            Resources.assets.Clear();
            Time.Reset();
            Input.Reset();
            SceneManager.Reset();
            LayerMask.Reset();
            EventSystem.current = null;
            Debug.unityLogger.logHandler = Debug.defaultHandler;
            suspend = 0;
            sync = new UnitySynchronizationContext();
            InstallContext();
        }

        /// <summary>
        /// Each step runs only starts, Update, coroutines, queued continuations, LateUpdate,
        /// end-of-frame coroutines and destroys; unlike Unity's player loop, it runs no
        /// FixedUpdate, physics step, rendering or OnGUI.
        /// </summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            InstallContext();
            Time.Advance(deltaTime);
            Input.BeginFrame();
            SceneManager.ProcessLoads();
            RunStarts();
            foreach (var b in Live()) if (b.started) Call(b, "Update");
            Coroutines.Tick();
            sync.Run();
            foreach (var b in Live()) if (b.started) Call(b, "LateUpdate");
            Coroutines.EndOfFrame();
            ProcessDestroys();
        }

        public static bool StepUntil(Func<bool> condition, int maxFrames = 1000, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step(deltaTime);
                Thread.Sleep(1);
            }
            return condition();
        }

        public static void Build(Action build)
        {
            InstallContext();
            suspend++;
            try { build(); }
            finally
            {
                if (--suspend == 0)
                {
                    var list = pendingAwake.ToArray();
                    pendingAwake.Clear();
                    foreach (var c in list) if (c && !c.awoken && c.go.activeInHierarchy) Awaken(c);
                }
            }
        }

        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name) { asset = true };
            world.Remove(go);
            return go;
        }

        public static void SetField(object target, string name, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var f = t.GetField(name, all) ?? t.GetField($"<{name}>k__BackingField", all);
                if (f == null) continue;
                if (value != null && !f.FieldType.IsInstanceOfType(value))
                {
                    if (value is IEnumerable items && f.FieldType.IsArray)
                    {
                        var src = items.Cast<object>().ToArray();
                        var arr = Array.CreateInstance(f.FieldType.GetElementType(), src.Length);
                        Array.Copy(src, arr, src.Length);
                        value = arr;
                    }
                    else if (value is IEnumerable seq && typeof(IList).IsAssignableFrom(f.FieldType))
                    {
                        var list = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (var o in seq) list.Add(o);
                        value = list;
                    }
                    else value = f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : Convert.ChangeType(value, f.FieldType);
                }
                f.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static void SetMousePosition(Vector2 position) => Input.mousePosition = position;
        public static void SetMouseButton(int button, bool held) => Input.buttons[button] = held;
        public static void SetTouches(params Touch[] touches) => Input.touchList = touches.ToArray();
        public static void AddResource(string path, Object asset) => Resources.assets[path] = asset;
        public static void SetFocus(bool hasFocus)
        {
            foreach (var b in world.ToArray().Where(g => g && g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>())
                if (b && b.awoken) Call(b, "OnApplicationFocus", hasFocus);
        }
        public static int AddLayer(string name) => LayerMask.Add(name);
        public static void RegisterScene(string name, Action build) => SceneManager.Register(name, build);
        public static void SetActiveScene(string name) => SceneManager.Activate(name);

        static IEnumerable<MonoBehaviour> Live() =>
            world.ToArray().Where(g => g && g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .OrderBy(b => b is EventSystem ? 0 : 1).Where(b => b && b.enabled && b.go.activeInHierarchy);

        static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (var b in Live())
                {
                    if (b.started || !b.awoken || !b.isActiveAndEnabled) continue;
                    b.started = again = true;
                    if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            }
        }

        internal static object Call(object target, string method, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, method), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[(type, method)] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e, target as Object); return null; }
        }

        internal static void ComponentAdded(Component c)
        {
            if (suspend > 0) pendingAwake.Add(c);
            else if (c.go.activeInHierarchy) Awaken(c);
        }

        static void Awaken(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && c && c.go.activeInHierarchy) Call(c, "OnEnable");
        }

        static void Subtree(GameObject go, List<Component> list)
        {
            list.AddRange(go.components);
            foreach (var ch in go.transform.children.ToArray()) if (ch.gameObject.activeSelf) Subtree(ch.gameObject, list);
        }

        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            var list = new List<Component>();
            Subtree(go, list);
            foreach (var c in list)
            {
                if (!c) continue;
                if (nowActive)
                {
                    if (suspend > 0) { if (!c.awoken) pendingAwake.Add(c); }
                    else if (!c.awoken) Awaken(c);
                    else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
                }
                else
                {
                    if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
                    if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
                }
            }
        }

        internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

        static void ProcessDestroys()
        {
            var due = destroyQueue.Where(d => d.time <= Time.time).ToArray();
            destroyQueue.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var list = new List<Component>();
                Subtree(go, list);
                foreach (var ch in go.GetComponentsInChildren<Transform>(true)) foreach (var c in ch.gameObject.components) if (!list.Contains(c)) list.Add(c);
                bool active = go.activeInHierarchy;
                foreach (var c in list) if (active && c.awoken && c is Behaviour b && b.enabled && c.go.activeInHierarchy) Call(c, "OnDisable");
                foreach (var c in list) if (c.awoken && !(c is Transform)) Call(c, "OnDestroy");
                foreach (var c in list) { if (c is MonoBehaviour mb) Coroutines.StopAll(mb); c.destroyed = true; c.go.destroyed = true; world.Remove(c.go); }
                go.transform.parentTf?.children.Remove(go.transform);
                go.transform.parentTf = null;
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here, whereas Unity logs an error
                // saying a Transform cannot be destroyed.
                if (c is Transform) return;
                if (c.awoken && c is Behaviour b && b.enabled && c.go.activeInHierarchy) Call(c, "OnDisable");
                if (c.awoken) Call(c, "OnDestroy");
                if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else
            {
                Call(obj, "OnDestroy");
                obj.destroyed = true;
            }
        }
    }
}
