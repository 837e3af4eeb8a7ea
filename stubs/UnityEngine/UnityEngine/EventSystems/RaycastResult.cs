// Stand-in for the engine's RaycastResult: one object an EventSystem raycast hit.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        GameObject m_GameObject;
        public GameObject gameObject { get => m_GameObject; set => m_GameObject = value; }
        public float distance;
        public int index;
        public int depth;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
    }
}
