// Stand-in for the engine's RectTransform: a Transform with a size and pivot; anchored position is the local position.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r) { m_SizeDelta = r.m_SizeDelta; m_Pivot = r.m_Pivot; }
        }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        /// <summary>
        /// Width and height come from sizeDelta alone, unlike Unity, which adds the parent's span
        /// between stretched anchors.
        /// </summary>
        public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);

        internal bool ContainsScreenPoint(Vector2 p)
        {
            var local = InverseTransformPoint(new Vector3(p.x, p.y, position.z));
            return rect.Contains(new Vector2(local.x, local.y));
        }
    }
}
