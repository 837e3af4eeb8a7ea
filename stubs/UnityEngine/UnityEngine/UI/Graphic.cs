// Stand-in for the engine's Graphic: a drawable UI element with colour whose RectTransform rect is its raycast area.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => transform as RectTransform;

        internal bool IsRaycastHit(Vector2 screenPoint) =>
            raycastTarget && isActiveAndEnabled && rectTransform != null && rectTransform.ContainsScreenPoint(screenPoint) && CanvasGroup.Allows(gameObject, true);
    }
}
