using UnityEngine;

/// <summary>
/// Implementing this interface allows a card to be interacted with
/// </summary>
public interface ICardInteraction
{

  // interaction callbacks sent from card, override to catch
  /// Card was pressed
  ///
  /// It is up to the card's owner to enable/disable handling in the current state
  /// the owner can query if the card is in intro/outro (pre/post drag) 
  /// and can decide to ignore the touch event if needed
  ///
  /// non-pressable/interactable cards should not call this and instead should be covered with a button,
  /// which likely calls this, or presses a button that effects other cards instead
  /// if the user holds this press, OnCardLongPress is the appropriate callback
  void OnCardPressed(Card3D card, Vector2 touchPosScreen, bool isAltPress);

  /// Card was dragged after it was clicked down on with a mouse or touch device.
  /// This method should implement all of the logic necssary to handle a card drag
  /// when it is being dragged. This is free for each implementor to decide.
  void OnCardDragged(Card3D card, Vector2 touchPosScreen, bool isAltPress);

  /// Card has been released after mouse down or touch has ended.
  /// Typically marks the end of a drag action.
  /// set 'prohibitDropHandling' to true to ensure target does not receive a drop
  /// the card will intro again without sucking into the focused drop target 
  void OnCardRelease(Card3D card, Vector2 touchPosScreen, bool isAltPress, bool prohibitDropHandling = false);
  
  /// Basic press and release action with no drag triggered.
  void OnCardTapped(Card3D card, Vector2 touchPosScreen, bool isAltPress);
  
  /// If a card is held on mouse/touch down for a period of time.
  void OnCardLongPress(Card3D card, Vector2 touchPosScreen, bool isAltPress);

  /// When a mouse hovers on of this card's colliders on a non-touchscreen device
  void OnEnter(Card3D card, Vector2 touchPosScreen);

  /// When a mouse leaves one of this card's colliders on a non-touchscreen device
  void OnExit(Card3D card, Vector2 touchPosScreen);
}
