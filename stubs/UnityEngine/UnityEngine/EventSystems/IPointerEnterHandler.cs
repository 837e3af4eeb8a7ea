// Stand-in for the engine's IPointerEnterHandler: receives OnPointerEnter from the input module.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
