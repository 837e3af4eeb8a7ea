using UnityEngine;

/// <summary>
/// Call ReportDrop only while IsAwaitingDrop is true; when it is false, the dropped card goes back
/// to its source.
/// </summary>
public interface ICardDropListener
{
  /// <summary>
  /// If a drop listener returns true, that means the listener is still awaiting
  /// a card drop response from the player. If false, any card drop to this listener
  /// will simply be returned to its source.
  /// </summary>
  bool IsAwaitingDrop { get; }

  /// <summary>
  /// Allows individual cards to be blocked from being sent to a drop listener.
  /// </summary>
  bool IsCardBlocked(Card3D potentialDropCard);

  /// <summary>
  /// The player has released a card with a pending listener - if there is no listener or the listener is no
  /// longer expecting a card, this method was not called and the card was returned to its source.
  /// If, however, we receive this card drop, the listener typically takes over ownership of the card for
  /// animation purposes, and then sends the gameplay response, AWAITING animation completion before
  /// relinquishing ownership of the card, OR focusing on a new drop target. In the case where the player dropped
  /// the card on a new target, the transfer of ownership may need to be handled immediately to avoid
  /// race conditions.
  /// </summary>
  /// <param name="newParent">Card owner who is taking over after the listener stops showing intermediate animations</param>
  /// <param name="droppedCard">Card3D</param>
  void ReportDrop(PlayerCardOwner newParent, Card3D droppedCard);
}
