using UnityEngine;

/// <summary>
/// The added and removed callbacks run before the transfer; OnCardAddedPostMoverAssignment runs
/// after the card has its mover.
/// </summary>
public interface IHandFanInteraction : ICardInteraction, IDragStatusProvider
{
  /// <summary>
  /// A card3d was added to this hand fan. This is called before the transfer is actually initiated, so the
  /// transfer is guaranteed to be performed following the execution of this method.
  /// </summary>
  /// <param name="card">The Card3D which was added to this HandFanMover</param>
  void OnCardAdded(Card3D card);

  /// <summary>
  /// A card3d was added to this hand fan. This is called after the transfer and mover assignment has concluded (and is outside the scope of calling the mover).
  /// </summary>
  /// <param name="card">The Card3D which was added to this HandFanMover</param>
  void OnCardAddedPostMoverAssignment(Card3D card);

  /// <summary>
  /// A card3d is being removed from this hand fan. This is called before the actual transfer
  /// but states that the transfer is inbound.
  /// </summary>
  /// <param name="card">The Card3D being removed from this HandFanMover</param>
  void OnCardRemoved(Card3D card);

  /// <summary>
  /// Whether to enable/disable card dragging
  /// </summary>
  /// <param name="areCardsDraggable">Is the hand draggable</param>
  void SetCardDraggability(bool areCardsDraggable);
}
