// Stand-in for the engine's Time: frame time advanced by the host's frame steps.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; } = 0.02f;

        internal static void Advance(float dt)
        {
            frameCount++;
            // deltaTime always equals unscaledDeltaTime here because this stub has no timeScale,
            // unlike Unity, which scales deltaTime.
            unscaledDeltaTime = deltaTime = dt;
            time += dt;
            smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = smoothDeltaTime = 0;
            frameCount = 0;
        }
    }
}
