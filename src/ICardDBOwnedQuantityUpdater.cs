using UnityEngine;

/// <summary>
/// Keeps the card database's owned counts in step with the player profile.
/// </summary>
public interface ICardDBOwnedQuantityUpdater 
{
  /// <summary>
  /// Requests fresh archetype quantity status from player profile and synchronizes the 
  /// card database with that result. Only archetypes in the card database are updated.
  /// Once completed, GetOwnedQuantityForArchetype will be updated.
  /// </summary>
  void UpdateCardDatabaseOwnedCards();

  /// <summary>
  /// Returns the quantity currently reported as owned for a given UnlockArchetypeID.
  /// </summary>
  int GetOwnedQuantityForArchetype(int archetypeID);
}
