/*
 * Builds one archetype stack per archetype in the whole card database, then orders the stacks by
 * sortOption. GetAdjacentArchetypeStack steps through that order. Populate must run first, and a
 * change to sortOption takes effect only after OnSortingChanged is called.
 */
using System.Collections.Generic;
using System.Linq;
using CardDatabase.DataAccess;

/// <summary>
/// The deck editor's collection: one archetype stack per archetype of the card database, in sort order.
/// </summary>
public class PopulateCollectionDrawer : MonoSingleton<PopulateCollectionDrawer>, IAdjacentArchetypeCardStackProvider
{
    public enum SortOption
    {
        NAME,
        OWNED_QUANTITY
    }

    public SortOption sortOption;

    private readonly List<ArchetypeDBCards> collectionStacks = new List<ArchetypeDBCards>();

    public IReadOnlyList<ArchetypeDBCards> CollectionStacks => collectionStacks;

    public void Populate(DataRowDeck deck)
    {
        collectionStacks.Clear();
        // The grouping order does not matter here, because OnSortingChanged replaces it right
        // away.
        foreach (var archetype in ManagerSingleton<CardDatabaseManager>.instance.cardDatabase.AllCards.GroupBy(card => card.ArchetypeID))
        {
            collectionStacks.Add(new ArchetypeDBCards(archetype, deck));
        }
        OnSortingChanged();
    }

    public void OnSortingChanged()
    {
        // OWNED_QUANTITY sorts by the total owned copies across a stack's cards, highest first,
        // with ties broken by name; e.g. totals 3 and 5 put the 5 stack first. NAME sorts by
        // English name, then by ArchetypeID.
        var sorted = sortOption == SortOption.OWNED_QUANTITY
            ? collectionStacks.OrderByDescending(stack => stack.Cards.Sum(card => card.OwnedQuantity)).ThenBy(stack => stack.EnglishCardName())
            : collectionStacks.OrderBy(stack => stack.EnglishCardName()).ThenBy(stack => stack.ArchetypeID);
        // The lazy query reads collectionStacks, so it must be materialized before the Clear;
        // clearing first would leave an empty list.
        var order = sorted.ToList();
        collectionStacks.Clear();
        collectionStacks.AddRange(order);
    }

    public ArchetypeDBCards GetAdjacentArchetypeStack(ArchetypeDBCards current, SlideDirection direction)
    {
        return IAdjacentArchetypeCardStackProvider.GetAdjacent(collectionStacks, current, direction);
    }
}
