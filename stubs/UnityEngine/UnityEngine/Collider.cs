// Stand-in for the engine's Collider: a shape physics raycasts can hit.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        internal abstract bool Raycast(Ray ray, float maxDistance, out RaycastHit hit);
    }
}
