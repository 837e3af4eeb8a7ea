// Stand-in for the engine's StandaloneInputModule: feeds touches (by finger id) or else the left mouse button into the pointer events.
namespace UnityEngine.EventSystems
{
    public class StandaloneInputModule : PointerInputModule
    {
        public override void Process()
        {
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    var t = Input.GetTouch(i);
                    ProcessPointer(t.fingerId, t.position, t.phase == TouchPhase.Began, t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
                }
            }
            else
                ProcessPointer(kMouseLeftId, Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButtonUp(0));
        }
    }
}
