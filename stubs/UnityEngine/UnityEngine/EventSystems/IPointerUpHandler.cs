// Stand-in for the engine's IPointerUpHandler: receives OnPointerUp from the input module.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
