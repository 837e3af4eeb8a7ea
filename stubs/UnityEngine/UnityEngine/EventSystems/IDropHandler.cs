// Stand-in for the engine's IDropHandler: receives OnDrop from the input module.
namespace UnityEngine.EventSystems
{
    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
