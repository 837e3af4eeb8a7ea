// Stand-in for the engine's CanvasGroup: alpha, interactability and raycast blocking for a UI subtree.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }

        internal static bool Allows(GameObject go, bool forRaycast)
        {
            foreach (var g in go.GetComponentsInParent<CanvasGroup>())
                if (g.enabled && !(forRaycast ? g.blocksRaycasts : g.interactable)) return false;
            return true;
        }
    }
}
