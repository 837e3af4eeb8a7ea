// Stand-in for the engine's IPointerExitHandler: receives OnPointerExit from the input module.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
