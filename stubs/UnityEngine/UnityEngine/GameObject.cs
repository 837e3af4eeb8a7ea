// Stand-in for the engine's GameObject: a named object holding components, a Transform and an active flag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tf;
        internal bool asset;
        internal int sceneHandle;
        bool activeFlag = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneHandle = SceneManagement.SceneManager.activeHandle;
            EngineHost.world.Add(this);
            tf = new Transform();
            Attach(tf);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => tf;
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
        /// in the project is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => activeFlag;
        [Obsolete("Use activeSelf or activeInHierarchy")] public bool active { get => activeInHierarchy; set => SetActive(value); }
        public bool activeInHierarchy => activeFlag && !IsAsset && (tf.parent == null || tf.parent.gameObject.activeInHierarchy);
        internal bool IsAsset => tf.root.gameObject.asset;
        public SceneManagement.Scene scene => new SceneManagement.Scene(tf.root.gameObject.sceneHandle);

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            if (was != activeInHierarchy) EngineHost.HierarchyActiveChanged(this, !was);
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type) && GetComponent(type) != null) return null;
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t)
            {
                t.CopyFrom(tf);
                components[components.IndexOf(tf)] = t;
                t.go = this;
                foreach (var ch in tf.children) ch.parentTf = t;
                tf.children.Clear();
                tf.destroyed = true;
                tf = t;
                return t;
            }
            Attach(c);
            EngineHost.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => c && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => c && c is T).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(c => c && type.IsInstanceOfType(c)).ToArray();
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Collect(type, includeInactive, list);
            return list.ToArray();
        }
        void Collect(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents(type));
            foreach (var ch in tf.children.ToArray()) ch.gameObject.Collect(type, includeInactive, list);
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        Component GetComponentInParent(Type type)
        {
            for (var t = tf; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy)
                {
                    var c = t.gameObject.GetComponent(type);
                    if (c != null) return c;
                }
            return null;
        }
        internal T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (var t = tf; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }
    }
}
