// Stand-in for the engine's TouchPhase enum.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
