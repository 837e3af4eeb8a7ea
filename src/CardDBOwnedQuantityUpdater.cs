using System.Collections.Generic;
using CardDatabase.DataAccess;
using RainierClientSDK.Inventory;

/// <summary>
/// Copies owned counts from the inventory service cache into card rows and totals them per
/// archetype. State is static, so every instance shares it.
/// </summary>
[System.Serializable]
public class CardDBOwnedQuantityUpdater : ICardDBOwnedQuantityUpdater
{
    private static Dictionary<string, int> prevCachedOwnedCards = new Dictionary<string, int>();
    private static Dictionary<string, int> currCachedOwnedCards = new Dictionary<string, int>();
    private static Dictionary<int, int> ownedByArchetype = new Dictionary<int, int>();

    public void UpdateCardDatabaseOwnedCards()
    {
        UpdateOwnedCardsFromInventoryServiceCache();
    }

    public int GetOwnedQuantityForArchetype(int archetypeID)
    {
        int ownedCards;
        // An archetype with no owned cards gives 0, because TryGetValue leaves the default.
        ownedByArchetype.TryGetValue(archetypeID, out ownedCards);
        return ownedCards;
    }

    private void UpdateOwnedCardsFromInventoryServiceCache()
    {
        currCachedOwnedCards.Clear();

        // The buffer is cleared first; the service fills it by ref.
        InventoryService.GetCachedOwnedCards(ref currCachedOwnedCards);

        // We need to maintain the previous state, because if all instances of a card are removed
        // from the inventory service response, the card's ownedQuantity is not cleared simply by setting it to 0.
        // First we find all cards that have been removed and their quantities set to 0,
        // then we can update the cards found in the current inventory service cache.

        // For each card cached in the previous card list that is not in the current list,
        // i.e. find cards were removed from the cache,
        foreach (KeyValuePair<string, int> prevOwnedCard in prevCachedOwnedCards)
        {
            if (!currCachedOwnedCards.ContainsKey(prevOwnedCard.Key))
            {
                CardDataRow cachedCard = ManagerSingleton<CardDatabaseManager>.instance.TryGetCardFromDatabase(prevOwnedCard.Key);

                if (cachedCard != null)
                {
                    // Then zero-out the owned-quantity
                    cachedCard.OwnedQuantity = 0;
                }
            }
        }

        // Cleared before totalling, so counts are rebuilt from the current cache each time and
        // never added twice.
        ownedByArchetype.Clear();

        // For each card cached in the current card list
        foreach (KeyValuePair<string, int> currOwnedCard in currCachedOwnedCards)
        {
            CardDataRow cachedCard = ManagerSingleton<CardDatabaseManager>.instance.TryGetCardFromDatabase(currOwnedCard.Key);

            if (cachedCard != null)
            {
                // Update the owned-quantity
                cachedCard.OwnedQuantity = currOwnedCard.Value;

                // Adds up every rarity's count. For example, rarities owned 2 and 1 of archetype 7
                // give 3.
                if(ownedByArchetype.ContainsKey(cachedCard.ArchetypeID))
                    ownedByArchetype[cachedCard.ArchetypeID] += (cachedCard.OwnedQuantity);
                else
                    ownedByArchetype.Add(cachedCard.ArchetypeID, cachedCard.OwnedQuantity);
            }
        }

        // Remember the current card quantities for the next call, because we need to find out
        // which cards to reset on the next call to UpdateOwnedCardsFromInventoryServiceCache,
        // because the InventoryService cache no longer contains the item cards in the set.

        prevCachedOwnedCards.Clear();

        // For each card cached in the current card list
        foreach (KeyValuePair<string, int> currOwnedCard in currCachedOwnedCards)
        {
            // Copied entry by entry because prev and curr are separate dictionaries and curr is
            // cleared at the next call.
            prevCachedOwnedCards.Add(currOwnedCard.Key, currOwnedCard.Value);
        }
    }
}
