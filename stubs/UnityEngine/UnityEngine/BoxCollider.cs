// Stand-in for the engine's BoxCollider: an axis-aligned box (center and size, scaled by the transform) that rays are tested against.
using System;

namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;
        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }

        internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            var c = transform.TransformPoint(m_Center);
            var half = Vector3.Scale(transform.lossyScale, m_Size) / 2;
            float near = 0, far = maxDistance;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            // The box stays aligned to world axes, ignoring transform rotation, while Unity's
            // BoxCollider rotates with its transform.
            float[] lo = { c.x - Math.Abs(half.x), c.y - Math.Abs(half.y), c.z - Math.Abs(half.z) }, hi = { c.x + Math.Abs(half.x), c.y + Math.Abs(half.y), c.z + Math.Abs(half.z) };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            // Unlike Unity, hit.normal is left zero.
            hit = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = this };
            return true;
        }
    }
}
