// Stand-in for the engine's Transform: position and scale (no rotation) and the parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTf;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        internal virtual void CopyFrom(Transform t)
        {
            m_LocalPosition = t.m_LocalPosition; m_LocalScale = t.m_LocalScale;
            parentTf = t.parentTf;
            if (parentTf != null) parentTf.children[parentTf.children.IndexOf(t)] = this;
            children.AddRange(t.children);
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 position
        {
            get => parentTf == null ? m_LocalPosition : parentTf.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = parentTf == null ? value : parentTf.InverseTransformPoint(value);
        }
        public Vector3 lossyScale => parentTf == null ? m_LocalScale : Vector3.Scale(parentTf.lossyScale, m_LocalScale);

        public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p) => Divide(p - position, lossyScale);
        static Vector3 Divide(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

        public Transform parent { get => parentTf; set => SetParent(value); }
        public Transform root => parentTf == null ? this : parentTf.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Enumerates a copy of the children taken at the start, so changes made during the loop
        /// are not seen, unlike Unity, which reads the children by index as it goes.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTf) return;
            var pos = position; var scale = lossyScale;
            bool was = go.activeInHierarchy;
            parentTf?.children.Remove(this);
            parentTf = p;
            p?.children.Add(this);
            if (p == null) go.sceneHandle = SceneManagement.SceneManager.activeHandle;
            if (worldPositionStays)
            {
                position = pos;
                m_LocalScale = Divide(scale, p == null ? Vector3.one : p.lossyScale);
            }
            if (was != go.activeInHierarchy) EngineHost.HierarchyActiveChanged(go, !was);
        }

        public void SetAsLastSibling()
        {
            // A root is left in place here, unlike Unity, which also reorders root objects within
            // their scene.
            if (parentTf == null) return;
            parentTf.children.Remove(this);
            parentTf.children.Add(this);
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }
}
