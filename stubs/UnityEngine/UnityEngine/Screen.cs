// Stand-in for the engine's Screen: the window size and mode, 1920x1080 windowed until SetResolution changes it.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static FullScreenMode fullScreenMode { get; set; }
        public static Rect safeArea => new Rect(0, 0, width, height);

        public static void SetResolution(int w, int h, FullScreenMode mode) { width = w; height = h; fullScreenMode = mode; }
        public static void SetResolution(int w, int h, bool fullscreen) => SetResolution(w, h, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);

        internal static void Reset() => SetResolution(1920, 1080, FullScreenMode.Windowed);
        static Screen() => Reset();
    }
}
