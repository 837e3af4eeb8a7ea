// Stand-in for the engine's ScreenOrientation enum.
namespace UnityEngine
{
    public enum ScreenOrientation { LandscapeLeft = 3, LandscapeRight = 4 }
}
