using System.Collections.Generic;
using UnityEngine;
using MatchLogic;

/// <summary>
/// Contains the bare bones data necessary to interact with CardSelectionSourceSlots
/// </summary>
public interface ICardSelectionSourceSlot
{
  /// <summary>
  /// Updates the visibility to fully selectable - the underlying board determines fully selectable here
  /// </summary>
  /// <param name="isSelectable">Whether the slot is currently selectable</param>
  /// <param name="darkenUnselectable">Whether to darken if not selectable</param>
  void UpdateSelectability(bool isSelectable, bool darkenUnselectable);

  /// <summary>
  /// The top card in the slot
  /// </summary>
  Card3D TopCardInSlot { get; }

  /// <summary>
  /// The archetype of the slot
  /// </summary>
  int SlotArchetype { get; }

  /// <summary>
  /// The card that the slot uses to retrieve its archetype ID / board position
  /// </summary>
  Card3D ReferenceCard { get; }

  /// <summary>
  /// All of the cards in the slot
  /// </summary>
  IEnumerable<Card3D> GetCardsInSlot { get; }
}
