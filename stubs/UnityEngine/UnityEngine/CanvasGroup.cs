// Stand-in for the engine's CanvasGroup: interactability and raycast blocking for a UI subtree.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }

        internal static bool Allows(GameObject go, bool forRaycast)
        {
            // All enabled ancestor groups count here; Unity's ignoreParentGroups is not honoured.
            foreach (var g in go.GetComponentsInParent<CanvasGroup>())
                if (g.enabled && !(forRaycast ? g.blocksRaycasts : g.interactable)) return false;
            return true;
        }
    }
}
