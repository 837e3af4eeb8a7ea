// Stand-in for the engine's IPointerDownHandler: receives OnPointerDown from the input module.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
