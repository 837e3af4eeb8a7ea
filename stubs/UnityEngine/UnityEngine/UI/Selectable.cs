// Stand-in for the engine's Selectable: a UI control that can be made non-interactable, also through CanvasGroups above it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public virtual bool IsInteractable() => m_Interactable && CanvasGroup.Allows(gameObject, false);
    }
}
