/*
 * Lets a card stub in the deck editor be dragged as a floating copy. SetupClonedDrag must run
 * first with a drag canvas; without one, no copy is made and the dragging flag is reset. When a
 * drag starts, the stub is cloned into a new container on that canvas, the drop target is
 * activated, the stub button is disabled, overlays are closed and the static
 * HUBEditDeckController.IsEditorDragging flag is set. The copy follows the pointer until OnEndDrag
 * or a drop calls HandleEndDragOrDrop, which undoes these steps. A coroutine on AnywhereCoroutine
 * watches the left mouse button as a backup, so a release that never produces OnEndDrag still
 * removes the copy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using static UnityEngine.Input;
using LANNOLIX.Coroutines;
using CardDatabase.DataAccess;

public class CardEditorDrag : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    [Tooltip("Button used on parent card so we can disable when dragging and prevent a click")]
    [SerializeField] private Button cardStubButton;

    [Tooltip("What size to increase the dragged card by")]
    [SerializeField] private Vector3 dragScale = new Vector3(1.1f, 1.1f, 1.0f);

    /// <summary>
    /// Used only when the cloned stub has no AspectRatioFitter of its own.
    /// </summary>
    [Tooltip("Aspect Ratio if not set in component.")]
    [SerializeField] private float defaultAspectRatio = .7159091f;

    private HUBEditDeckController deckController;
    private CardDropTarget cardDropTarget;
    private CardDropAction cardActionType;
    private Transform dragCanvas;
    private RectTransform dragContainer;
    private ArchetypeDBCards dbCards;
    private CardDataRow targetCard;
    private string NoDragCanvasError = "No dragCanvas was set in CardEditorDrag drag will not work. Call SetupClonedDrag to set canvas before use.";
    private bool dragEnabled = false;
    private Vector3 dragOffset;
    /// <summary>
    /// Handles to running coroutines. Each one is stopped before it is started again, so at most
    /// one of each runs at a time.
    /// </summary>
    private ICoroutineCommand forceRemoveCardCommand;
    private ICoroutineCommand destroyOnMouseUpCommand;

    public HUBEditDeckController DeckController
    {
        get => deckController;
        set => deckController = value;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Started before the copy exists. The watch acts on a release only once dragContainer is
        // set.
        StartDestroyOnMouseUpProtection();

        EditorDragEnabled(true);
        CreateDraggedCard(eventData);

        EnableCardDropTarget(true);
        EnableCardStubButton(false);

        ManagerSingleton<OverlayManager>.instance.CloseAllOverlays();
    }

    // Make sure drag container is destroyed if player release mouse click outside the target or from code (FOW-2668).
    private void StartDestroyOnMouseUpProtection()
    {
        if (destroyOnMouseUpCommand != null)
        {
            destroyOnMouseUpCommand.Stop();
        }
        destroyOnMouseUpCommand = AnywhereCoroutine.Instance.Run(DestroyDraggedOnMouseUp);
    }

    private void EditorDragEnabled(bool isEditorDragging)
    {
        // This flag is static, so all drag components share it. Collection scrolling is turned off
        // while dragging and turned back on when the drag ends.
        HUBEditDeckController.IsEditorDragging = isEditorDragging;
        if (DeckController != null)
        {
            DeckController.EnableCollectionScroll(!isEditorDragging);
        }
    }

    private void EnableCardStubButton(bool isActive)
    {
        if (cardStubButton != null)
        {
            cardStubButton.interactable = isActive;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        UpdateDraggedCard(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        HandleEndDragOrDrop();
    }

    /// <summary>
    /// Polls each frame until the left button is released; if a dragged copy exists then, it ends
    /// in ForceRemoveCard, which waits one frame first.
    /// </summary>
    private IEnumerator DestroyDraggedOnMouseUp()
    {
        while (true)
        {
            // On a release with a copy present, the removal is handed to ForceRemoveCard instead
            // of being done here.
            if (dragContainer && GetMouseButtonUp(0))
            {
                if (forceRemoveCardCommand != null)
                {
                    forceRemoveCardCommand.Stop();
                }
                forceRemoveCardCommand = AnywhereCoroutine.Instance.Run(ForceRemoveCard);
                destroyOnMouseUpCommand = null;
                yield break;
            }
            else if (GetMouseButtonUp(0))
            {
                // Released with no dragged copy: there is nothing to remove, so the watch ends.
                destroyOnMouseUpCommand = null;
                yield break;
            }
            yield return null;
        }
    }

    private IEnumerator ForceRemoveCard()
    {
        // Waits one frame, then ends the drag only if the copy still exists, so a release that
        // OnEndDrag or a drop has already handled is not cleaned up a second time.
        yield return null;
        if (dragContainer)
        {
            HandleEndDragOrDrop();
        }
        forceRemoveCardCommand = null;
    }

    /// <summary>
    /// Public so a drop can end the drag. If the copy is already gone, a call only resets the flag,
    /// the drop target and the button.
    /// </summary>
    public void HandleEndDragOrDrop()
    {
        EditorDragEnabled(false);
        EnableCardDropTarget(false);
        EnableCardStubButton(true);
        DestroyDraggedCard();
    }

    public CardDataRow TargetCard => targetCard;

    public void SetupClonedDrag(bool dragEnabled, ArchetypeDBCards dbCards, Transform dragCanvas = null, CardDropTarget cardDropTarget = null, CardDropAction cardActionType = CardDropAction.Add)
    {
        this.dbCards = dbCards;
        // Picked with the default arguments here, and picked again when the copy is made, using
        // the drop action.
        targetCard = dbCards.GetPreferredDisplayCard();

        this.dragEnabled = dragEnabled;

        this.dragCanvas = dragCanvas;

        this.cardDropTarget = cardDropTarget;
        this.cardActionType = cardActionType;

        // The drop target starts inactive and is switched on only while a drag is running.
        EnableCardDropTarget(false);
    }

    public CardDropAction DropAction => cardActionType;

    private void EnableCardDropTarget(bool isEnabled)
    {
        if (CanDrag && cardDropTarget != null)
        {
            cardDropTarget.DropTargetActive(isEnabled);
        }
    }

    /// <summary>
    /// Every drag step needs both the enabled flag and a canvas.
    /// </summary>
    private bool CanDrag => dragEnabled && dragCanvas != null;

    private void UpdateDraggedCard(PointerEventData eventData)
    {
        if (CanDrag && (dragContainer != null))
        {
            // The pointer's screen position is converted into a local point on the canvas through
            // the main camera, then back to world space, so the copy moves on the canvas plane.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(dragCanvas as RectTransform, eventData.position, Camera.main, out Vector2 point);

            // Snap dragged card to anchor point of where user grabbed card
            dragContainer.transform.position = dragCanvas.transform.TransformPoint(point) + dragOffset;
        }
    }

    private void DestroyDraggedCard()
    {
        if (CanDrag && (dragContainer != null))
        {
            GameObject.Destroy(dragContainer.gameObject);
        }
    }

    private void CreateDraggedCard(PointerEventData eventData)
    {
        if (CanDrag)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(dragCanvas as RectTransform, eventData.pressPosition, Camera.main, out Vector2 point);

            // Create visual offset to keep card in same spot relative to mouse.
            dragOffset = transform.position - dragCanvas.transform.TransformPoint(point);

            GameObject cardRoot = CreateCardCopy();

            // Seperate holder so rotation works on ui elements when in dragContainer.
            dragContainer = new GameObject().AddComponent<RectTransform>();
            // Keeps its world position and is moved to the last sibling, so it draws above the
            // canvas's other children.
            dragContainer.transform.SetParent(dragCanvas, true);
            dragContainer.transform.SetAsLastSibling();

            cardRoot.transform.SetParent(dragContainer);

            // Disable InvisibleUIRaycastTarget component, where the copy has one.
            InvisibleUIRaycastTarget raycastTarget = cardRoot.GetComponent<InvisibleUIRaycastTarget>();
            if (raycastTarget != null)
            {
                raycastTarget.enabled = false;
            }

            RectTransform stubRect = GetComponent<RectTransform>();

            // The container takes the stub's rect size and is scaled by dragScale, which is 1.1 on
            // x and y by default.
            dragContainer.sizeDelta = new Vector2(stubRect.rect.width, stubRect.rect.height);
            dragContainer.transform.localScale = dragScale;
        }
        else if (dragEnabled && dragCanvas == null)
        {
            // OnBeginDrag has just set the dragging flag. With drag enabled but no canvas, no copy
            // will be made, so the flag is reset here.
            EditorDragEnabled(false);
        }
    }

    private GameObject CreateCardCopy()
    {
        // Instantiate clones the whole stub, including this component.
        GameObject cardRoot = Instantiate(gameObject);

        // set card image to fit container and crop
        AspectRatioFitter fitter = cardRoot.GetComponent<AspectRatioFitter>();
        if (fitter == null)
        {
            fitter = cardRoot.AddComponent<AspectRatioFitter>();
            fitter.aspectRatio = defaultAspectRatio;
        }
        // EnvelopeParent makes the copy cover the container and crops whatever overflows.
        fitter.aspectMode = AspectRatioFitter.AspectMode.EnvelopeParent;

        // this was added to a parent of the target card stub
        InvisibleUIRaycastTarget invisibleRaycastTarget = cardRoot.GetComponent<InvisibleUIRaycastTarget>();
        if (invisibleRaycastTarget != null)
            invisibleRaycastTarget.raycastTarget = false;

        // disable the count displays
        CardStubParts cardStubParts = cardRoot.GetComponent<CardStubParts>();
        if (cardStubParts != null)
        {
            cardStubParts.HideCount(true);
        }

        // Picks the card the drop will act on again: the argument is true for Add drops and false
        // for Remove drops.
        targetCard = dbCards.GetPreferredDisplayCard(DropAction == CardDropAction.Add);

        return cardRoot;
    }

    /// <summary>
    /// Sets the argument CreateCardCopy passes to GetPreferredDisplayCard, and is exposed through
    /// DropAction.
    /// </summary>
    public enum CardDropAction
    {
        Add,
        Remove
    }
}
