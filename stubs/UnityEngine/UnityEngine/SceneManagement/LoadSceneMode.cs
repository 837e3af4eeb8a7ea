// Stand-in for the engine's LoadSceneMode enum.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
}
