/*
 * Turns pointer events on a card into calls on the card's owner: press, drag, release, tap, long
 * press, enter and exit. OnDown resets the per-press flags. Update raises the long press once a
 * press lasts longPressDuration without a drag. OnUp sends the release, and then a tap only when
 * neither a drag nor a long press occurred.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CardInteractions : MonoBehaviour, IInteractable
{
    [SerializeField] private Card3D card;
    /// <summary>
    /// Seconds a press must be held without dragging before the long press fires.
    /// </summary>
    [SerializeField] private float longPressDuration = 0.5f;

    private bool pressed;
    private bool dragged;
    private bool longPressed;
    private bool altPress;
    private float pressTime;

    public bool canInteract => isActiveAndEnabled && card && card.owner != null;

    public RaycastResult LastRaycast { get; set; }

    public void OnDown(TouchInfo info)
    {
        pressed = true;
        dragged = longPressed = false;
        altPress = info.isAltClick;
        pressTime = Time.time;
        card.owner.OnCardPressed(card, info.touchPosScreen, info.isAltClick);
    }

    public void OnDrag(TouchInfo info)
    {
        // Drags and releases are ignored unless OnDown started a press on this card.
        if (!pressed) return;
        dragged = true;
        card.owner.OnCardDragged(card, info.touchPosScreen, info.isAltClick);
    }

    public void OnUp(TouchInfo info)
    {
        if (!pressed) return;
        pressed = false;
        card.owner.OnCardRelease(card, info.touchPosScreen, info.isAltClick);
        if (!dragged && !longPressed)
        {
            card.owner.OnCardTapped(card, info.touchPosScreen, info.isAltClick);
        }
    }

    public void OnEnter(TouchInfo info)
    {
        card.owner.OnEnter(card, info.touchPosScreen);
    }

    public void OnExit(TouchInfo info)
    {
        card.owner.OnExit(card, info.touchPosScreen);
    }

    private void Update()
    {
        // longPressed is set before the call, so the long press fires once per press and also
        // suppresses the tap in OnUp. Update has no TouchInfo, so the position comes from
        // InputManager, and the alt flag is the one saved in OnDown.
        if (pressed && !dragged && !longPressed && card.owner != null && Time.time - pressTime >= longPressDuration)
        {
            longPressed = true;
            card.owner.OnCardLongPress(card, InputManager.ClickPosition(), altPress);
        }
    }
}
