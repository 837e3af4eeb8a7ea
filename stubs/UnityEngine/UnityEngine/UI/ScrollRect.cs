// Stand-in for the engine's ScrollRect: a scroll view that scrolls while enabled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour { }
}
