using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Area a dragged card stub is dropped on; it lights while a drag runs and applies the stub's drop action.
/// </summary>
public class CardDropTarget : MonoBehaviour, IDropHandler
{
    [SerializeField] private HUBEditDeckController deckController;
    [SerializeField] private GameObject highlight;

    public bool IsDropTargetActive { get; private set; }

    public void DropTargetActive(bool isActive)
    {
        IsDropTargetActive = isActive;
        if (highlight)
        {
            highlight.SetActive(isActive);
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        CardEditorDrag drag = eventData.pointerDrag ? eventData.pointerDrag.GetComponent<CardEditorDrag>() : null;
        if (!IsDropTargetActive || !drag)
        {
            return;
        }

        if (drag.DropAction == CardEditorDrag.CardDropAction.Add)
            deckController.AddCard(drag.TargetCard, true);
        else
            deckController.RemoveCard(drag.TargetCard);
        drag.HandleEndDragOrDrop();
    }
}
