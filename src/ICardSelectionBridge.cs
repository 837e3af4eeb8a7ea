using UnityEngine;

/// <summary>
/// A bridge a Card movement across a connection to send or return the card to selection
/// </summary>
public interface ICardSelectionBridge
{
  /// <summary>
  /// Sends a card to its selection source - Should never actually return the card to the source, but
  /// should instead notify the source that it should return the card.
  /// </summary>
  /// <param name="card">The card that should eventually return to the source</param>
  void ReturnCardToSelectionSource(Card3D card);

  /// <summary>
  /// Sends the card to its selection destination - Should in most cases send the card, but exceptions are applicable depending 
  /// on the connection
  /// </summary>
  /// <param name="card">The card to send to its destination</param>
  void SendCardToSelectionDestination(Card3D card);

  /// <summary>
  /// Should refresh the source's current validity, in the instance where certain selectable sources dynamically grey out certain cards
  /// </summary>
  void RefreshSourceValidity();

  /// <summary>
  /// Determines whether or not card is a valid selection to this destination
  /// </summary>
  /// <param name="card">The card to evaluate</param>
  /// <returns>whether the card can be sent to the destination</returns>
  bool CanCardBeSentToDestination(Card3D card);
}
