/*
 * Reports per card whether dragging is allowed, plus one allowed drag direction.
 */
using UnityEngine;

public interface IDragStatusProvider
{
    bool CanDrag(Card3D card);
    BaseCardDrag.AllowedDragDirection DragDirection { get; }
}
