// Stand-in for the engine's AspectRatioFitter: sizes its RectTransform to an aspect ratio around its parent, again each frame's layout pass.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode { None, EnvelopeParent = 4 }

        [SerializeField] AspectMode m_AspectMode;
        [SerializeField] float m_AspectRatio = 1;
        public AspectMode aspectMode { get => m_AspectMode; set { m_AspectMode = value; Fit(); } }
        public float aspectRatio { get => m_AspectRatio; set { m_AspectRatio = value; Fit(); } }

        internal void Fit()
        {
            if (m_AspectMode != AspectMode.EnvelopeParent || !(transform is RectTransform rt)) return;
            var parent = rt.parent as RectTransform;
            var p = parent ? parent.rect.size : rt.sizeDelta;
            // Sets only sizeDelta, unlike Unity, which also stretches the anchors to the parent
            // and zeroes the anchored position.
            rt.sizeDelta = p.x / p.y > m_AspectRatio ? new Vector2(p.x, p.x / m_AspectRatio) : new Vector2(p.y * m_AspectRatio, p.y);
        }

        protected virtual void OnEnable() => Fit();
        void LateUpdate() => Fit();
    }
}
