// Stand-in for the engine's Physics: raycasts tested against the colliders of active objects; no rigidbody simulation.
namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static bool autoSimulation { get; set; } = true;
        /// <summary>
        /// Does nothing here, unlike Unity, which advances the physics scene by the given step.
        /// </summary>
        public static void Simulate(float step) { }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Raycast(ray, maxDistance, out var h) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
            }
            return found;
        }
    }
}
