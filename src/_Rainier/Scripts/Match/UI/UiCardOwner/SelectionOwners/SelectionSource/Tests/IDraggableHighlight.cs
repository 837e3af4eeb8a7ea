/*
 * Lets a caller force a draggable highlight on or off.
 */
namespace _Rainier.Scripts.Match.UI.UiCardOwner.SelectionOwners.SelectionSource.Tests
{
    public interface IDraggableHighlight
    {
        void SetForcedDraggableHighlight(bool forceHighlight);
    }
}
