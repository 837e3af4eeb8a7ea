// Stand-in for the engine's IDragHandler: receives OnDrag from the input module.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
