// Stand-in for the engine's AspectRatioFitter: sizes its RectTransform to an aspect ratio inside or around its parent, again each frame's layout pass.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }

        [SerializeField] AspectMode m_AspectMode;
        [SerializeField] float m_AspectRatio = 1;
        public AspectMode aspectMode { get => m_AspectMode; set { m_AspectMode = value; Fit(); } }
        public float aspectRatio { get => m_AspectRatio; set { m_AspectRatio = value; Fit(); } }

        internal void Fit()
        {
            if (!(transform is RectTransform rt)) return;
            var size = rt.sizeDelta;
            var parent = rt.parent as RectTransform;
            var p = parent ? parent.rect.size : size;
            switch (m_AspectMode)
            {
                case AspectMode.WidthControlsHeight: rt.sizeDelta = new Vector2(size.x, size.x / m_AspectRatio); break;
                case AspectMode.HeightControlsWidth: rt.sizeDelta = new Vector2(size.y * m_AspectRatio, size.y); break;
                case AspectMode.FitInParent:
                case AspectMode.EnvelopeParent:
                    bool widthFirst = (p.x / p.y > m_AspectRatio) == (m_AspectMode == AspectMode.EnvelopeParent);
                    rt.sizeDelta = widthFirst ? new Vector2(p.x, p.x / m_AspectRatio) : new Vector2(p.y * m_AspectRatio, p.y);
                    break;
            }
        }

        protected virtual void OnEnable() => Fit();
        void LateUpdate() => Fit();
    }
}
