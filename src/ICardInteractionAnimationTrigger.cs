/*
 * Callbacks for the animation moments of a card: press, unpress, release and invalid selection.
 */
using UnityEngine;

public interface ICardInteractionAnimationTrigger
{
  void CardPressed(Card3D card);
  void CardUnPressed(Card3D card);
  void CardReleased(Card3D card);
  void InvalidSelection(Card3D card);
}
