// Stand-in for the engine's IPointerClickHandler: receives OnPointerClick from the input module.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
