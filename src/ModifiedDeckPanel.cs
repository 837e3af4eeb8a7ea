/*
 * Builds the archetype stacks of the deck being edited and lets callers step between them. The
 * stacks start empty, so Refresh must run before GetAdjacentArchetypeStack finds anything.
 */
using System.Collections.Generic;
using System.Linq;
using CardDatabase.DataAccess;
using UnityEngine;

/// <summary>
/// The deck being edited, one archetype stack per archetype in the deck, in archetype order.
/// </summary>
public class ModifiedDeckPanel : MonoBehaviour, IAdjacentArchetypeCardStackProvider
{
    private readonly List<ArchetypeDBCards> deckStacks = new List<ArchetypeDBCards>();

    public IReadOnlyList<ArchetypeDBCards> DeckStacks => deckStacks;

    public string SelectedCardID { get; private set; } = "";

    public void Refresh(DataRowDeck deck, string cardToSelect)
    {
        deckStacks.Clear();
        // Only the card IDs are read, not their quantities. IDs that the card database does not
        // return are dropped, so an unknown ID produces no stack instead of an error.
        var cardsInDeck = deck.Deck.cards.Keys
            .Select(cardID => ManagerSingleton<CardDatabaseManager>.instance.TryGetCardFromDatabase(cardID))
            .Where(card => card != null);
        // Stacks are ordered by ArchetypeID ascending; e.g. cards of archetypes 7, 2 and 7 give
        // two stacks, 2 then 7.
        foreach (var archetype in cardsInDeck.GroupBy(card => card.ArchetypeID).OrderBy(group => group.Key))
        {
            deckStacks.Add(new ArchetypeDBCards(archetype, deck));
        }
        // The selection is stored as given, even when that card is in none of the stacks.
        SelectedCardID = cardToSelect;
    }

    public ArchetypeDBCards GetAdjacentArchetypeStack(ArchetypeDBCards current, SlideDirection direction)
    {
        return IAdjacentArchetypeCardStackProvider.GetAdjacent(deckStacks, current, direction);
    }
}
