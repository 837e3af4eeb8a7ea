// Stand-in for the engine's IEventSystemHandler: base of the event handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
}
