using UnityEngine;

/// <summary>
/// Implementing this interface allows a card to be dropped onto an object.
/// Only relevant for object to which a card is dragged and dropped
/// not to be confused with the ICardDropListener interface
/// </summary>

public interface ICardDropTarget
{
  // touch cursor has entered the hitbox given by this.GetDropHotZone
  void OnHoverEnter(Card3D card);

  // touch cursor has left the hitbox given by this.GetDropHotZone
  void OnHoverExit(Card3D card);

  // returns whether a card can be dropped into the hitbox given by this.GetDropHotZone
  bool CanReceiveDrop(Card3D card);

  // the actual behavior executed when the card is dropped onto the hit box given by this.DropHotZone()
  // returns true if card is 'consumed' 
  bool OnReceiveDrop(Card3D card);

  // returns the desired scale this drop target would like the card to hover at
  // NOTE: this is an absolute scale of the card's main window and not a scale factor. It is independent of the card's current (or original) scale.
  // NOTE: this value is also queried for each window scale change as this represents the general scale the target would like the card to return to once the hover window scale has completed
  float GetDropScaleFactor();
}
