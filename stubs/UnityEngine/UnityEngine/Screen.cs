// Stand-in for the engine's Screen: the stand-in's window, 1920x1080.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; } = 1920;
        public static int height { get; } = 1080;
    }
}
