using UnityEngine;

/// <summary>
/// Each Card3D has exactly one owner at a time, and OnLoseOwnership runs on the old owner before
/// OnGainOwnership runs on the new one.
/// </summary>
public interface ICardOwner : ICardInteraction
{
  /// <summary>
  /// Returns true if the card can be added to this card owner.
  /// The decision is based on the current state of the owner as well as the
  /// status of the card in the world. Being 'in play' should not be a reason to
  /// not add a card.
  /// </summary>
  bool CanGainCard(Card3D card);

  /// <summary>
  /// Implementors of this method will assume the specified Card3D as their own,
  /// and keep serial reference to it. They will set the owner of the card
  /// and dismiss the previous owner.
  /// </summary>
  void OnGainOwnership(OwnerData data, bool gainedFromDrop = false);
  
  /// <summary>
  /// Called when a card3D will no longer be owned by this card. This is
  /// automatically called before ownership is granted to a new card owner.
  /// 
  /// Implementing classes must release any references to this card3d as well
  /// as any references to this owner from within the card3d.
  /// 
  /// This method should only be called from within the Card3D class as a result
  /// of a new owner being added.
  ///  
  /// If the card is being dropped, droppingCard is true.
  /// </summary>
  void OnLoseOwnership(OwnerData data, bool droppingCard = false, bool reveal = false);

  /// <summary>
  /// Implementors of this method will return the CardMover that should be used to control
  /// card movements If it returns null, the card will call Refresh of this class in hopes to receive
  /// a new mover later. This makes initialization easier for early boot cards.
  /// 
  /// Being returned null from this method can happen when the card is cloned during a content load procedure
  /// and is technically not owned yet at that point. Upon gaining ownership the card3d will request an update
  /// to the mover if the first one was not valid.
  /// </summary>
  ///<returns>Instance to the mover that should be used to control this card's 
  ///movements, or null if the mover could not be provided at this farme.</returns>
  CardMover GetMover(Card3D card3D);

  /// <summary>
  /// Called after ownership was gained, once the mover has been assigned to the card.
  /// </summary>
  void AfterGainOwnershipMoverAssignment(OwnerData data);

  /// <summary>
  /// Returns the playerPos of the owner, useful for animations, abilities, etc
  /// </summary>
  PlayerPos playerPos { get; }

  /// <summary>
  /// Implementors of Reveal will reveal any hidden cards.
  /// This method has no requirement of keeping or releasing ownership of cards in the process.
  /// The mover type and Reveal method may notify each other that the card is being revealed
  /// if a MoverType OnReveal callback is needed as well.
  /// </summary>
  void Reveal(Card3D card);

  /// <summary>
  /// Registers the listener that will get drops for this owner's cards; StopWaitingForDrop ends
  /// that waiting.
  /// </summary>
  void PrepareForDrop(ICardDropListener listener);
  
  void StopWaitingForDrop();

  /// <summary>
  /// Returns any scale that is expected to be altered when inspecting or hovering a specified
  /// card. Typically none is implemented so the card3d will simply assume the original scale
  /// but if special max scale cards are involved the dimensions can be altered in code safely.
  /// </summary>
  Vector3 PreferredCardScale(Card3D card);

  /// <summary>
  /// Tells whether this owner keeps its cards across moves rather than holding them only for a
  /// moment.
  /// </summary>
  bool IsPersistentOwner { get; }
}
