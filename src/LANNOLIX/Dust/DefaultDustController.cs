/*
 * Works out which owned items the client should dust, sends them off, and answers per-card maximum
 * counts from the dust tables it loaded. Initialize starts an async chain that it does not await.
 * First, two server config values are fetched together. The dust tables are then matched against
 * the card database into a card-to-entry map. Owned cards, outfit items and deck customizations
 * are gathered from the cached inventory, and DustUtils decides how many of each turn to dust.
 * Items with a positive dust count go to the inventory service and the front end is refreshed. The
 * card-to-entry map is the only state kept, and it backs GetMaxCountForCard.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CardDatabase.DataAccess;
using RainierClientSDK.Inventory;
using RainierCompendium;
using SharedLogicUtils.source.DataTypes.Dust;
using SharedLogicUtils.source.Dust;
using UnityEngine;

namespace LANNOLIX.Dust
{
    public class DefaultDustController : IDustController
    {
        /// <summary>
        /// Stays null until a run has found both config values; it then holds the map
        /// QueryForDustEntries built.
        /// </summary>
        ConcurrentDictionary<string, DustEntry> dustEntries;

        public IEnumerator Initialize()
        {
            // Makes sure List<DustTable_V_0_1> exists under AOT compilation, so Newtonsoft.Json
            // can build that list type at runtime.
            Newtonsoft.Json.Utilities.AotHelper.EnsureList<DustTable_V_0_1>();
            // Not awaited, so the coroutine ends at once while dusting carries on; until the map
            // is set, GetMaxCountForCard answers -1.
            PerformDustIfNecessary();
            yield break;
        }

        /// <summary>
        /// Returns -1 both before the map exists and for a card no dust table matched, so callers
        /// must read -1 as unknown, not as a limit.
        /// </summary>
        public int GetMaxCountForCard(string cardID)
        {
            // If we cannot find it then don't return anything
            if (dustEntries == null || !dustEntries.ContainsKey(cardID)) return -1;

            // Otherwise return the max count
            return dustEntries[cardID].maxCards;
        }

        private async void PerformDustIfNecessary()
        {
            Stopwatch watch = Stopwatch.StartNew();

            // First get our list of new dustables from local inventory
            List<string> newDust = await CheckLocalInventoryForDustablesAsync();
            // Null or empty means nothing to dust, which also covers a run where a config value
            // was missing.
            if (newDust != null && newDust.Count > 0)
            {
                // Then use the async method to dust these cards.
                await InventoryService.DustItemsAsync(newDust, SharedLogicUtils.source.DataTypes.Analytics.ActionGroupType.SCRIPT_PROCESS, response => { });

                // This will update cards on the client so that we don't need to wait for InventoryUpdated events from SDK to get them
                ManagerSingleton<PlayerInventoryManager>.instance.UpdateFrontEndForCardInventoryChange();
            }
            watch.Stop();
        }

        /// <summary>
        /// Returns the item IDs to dust and, along the way, sets the dustEntries field.
        /// </summary>
        private async Task<List<string>> CheckLocalInventoryForDustablesAsync()
        {
            Stopwatch watch = Stopwatch.StartNew();

            // Create our return list
            List<string> itemsToDust = new List<string>();

            // Get necessary compendiums
            Compendium cardCompendium;
            InventoryService.compendiumLoader.TryGetCompendium("card-compendium", out cardCompendium);
            Compendium itemCompendium = GetItemCompendium();

            // Perform initial queries for necessary local config data from server
            List<Task> tasks = new List<Task>();
            // Both config fetches are started before either is awaited, so they run at the same
            // time.
            Task<DustTable_V_0_1[]> dustEntriesTask = ConfigManager.GetValueAsync<DustTable_V_0_1[]>("dust-table_0.1", "tables", response => { });
            tasks.Add(dustEntriesTask);
            Task<DustValueType> dustValueTypeTask = ConfigManager.GetValueAsync<DustValueType>("dust-value-type_0.0", "item", response => { });
            tasks.Add(dustValueTypeTask);

            // Wait for all to be complete
            await Task.WhenAll(tasks);

            // Extract results
            DustTable_V_0_1[] dustTables = dustEntriesTask.Result;
            // If either value is missing, the method returns an empty list before dustEntries is
            // touched, so the field keeps its earlier value or stays null.
            DustValueType dustValueType = dustValueTypeTask.Result;

            // if null - maybe there currently isn't any values on the server
            if (dustTables == null || dustValueType == null) return itemsToDust;

            // We want to match from the Dust configuration domain to unity-hosted in-memory datastore
            dustEntries = await QueryForDustEntries(dustTables);

            // Get all owned items
            List<string> allOwnedItems;
            Dictionary<string, int> ownedItemsByGuid;
            GetAllOwnedItems(cardCompendium, itemCompendium, out allOwnedItems, out ownedItemsByGuid);
            // DustUtils gets the owned item IDs, the counts keyed by compendium GUID and the
            // freshly built map; the keys of its result are what gets sent for dusting.
            Dictionary<string, SharedLogicUtils.source.Services.Query.Responses.DustResult> dustResults = DustUtils.ConvertItemsToTraderCurrency(allOwnedItems, cardCompendium, itemCompendium, dustEntries, dustValueType, ownedItemsByGuid);
            foreach (KeyValuePair<string, SharedLogicUtils.source.Services.Query.Responses.DustResult> kvp in dustResults)
            {
                // Only items with at least one copy turned to dust are kept; the count is dropped,
                // so DustItemsAsync receives bare IDs.
                if (kvp.Value.howManyTurnedToDust > 0)
                {
                    itemsToDust.Add(kvp.Key);
                }
            }

            watch.Stop();
            return itemsToDust;
        }

        /// <summary>
        /// Builds one list of owned item IDs and one map from compendium GUID to owned count. Cards
        /// are resolved through the card compendium; outfit items and deck customizations go
        /// through the merged item compendium.
        /// </summary>
        private void GetAllOwnedItems(Compendium cardCompendium, Compendium itemCompendium, out List<string> allOwnedItems, out Dictionary<string, int> ownedItemsByGuid)
        {
            Stopwatch watch = Stopwatch.StartNew();
            allOwnedItems = new List<string>();
            ownedItemsByGuid = new Dictionary<string, int>();

            Dictionary<string, int> cardCounts = new Dictionary<string, int>();
            InventoryService.GetCachedOwnedCards(ref cardCounts);
            foreach (var cardCount in cardCounts)
            {
                string cardGuid;
                // The GUID written here becomes the key under which this card's owned count is
                // stored.
                cardCompendium.TryGetGuid(cardCount.Key, out cardGuid);
                ownedItemsByGuid.Add(cardGuid, cardCount.Value);
                allOwnedItems.Add(cardCount.Key);
            }

            Dictionary<string, int> avatarCounts = new Dictionary<string, int>();
            InventoryService.GetCachedOwnedOutfitItems(ref avatarCounts);
            foreach (var avatarCount in avatarCounts)
            {
                string avatarGuid;
                itemCompendium.TryGetGuid(avatarCount.Key, out avatarGuid);
                ownedItemsByGuid.Add(avatarGuid, avatarCount.Value);
                allOwnedItems.Add(avatarCount.Key);
            }

            Dictionary<string, int> customizationCounts = new Dictionary<string, int>();
            InventoryService.GetCachedDeckCustomizations(ref customizationCounts);
            foreach (var customizationCount in customizationCounts)
            {
                string customizationGuid;
                itemCompendium.TryGetGuid(customizationCount.Key, out customizationGuid);
                ownedItemsByGuid.Add(customizationGuid, customizationCount.Value);
                allOwnedItems.Add(customizationCount.Key);
            }
            watch.Stop();
        }

        /// <summary>
        /// Merges the avatar and deck-customization compendiums into one new Compendium, so both
        /// item kinds resolve through a single lookup; avatar pairs are set first, then
        /// deck-customization pairs.
        /// </summary>
        private Compendium GetItemCompendium()
        {
            Stopwatch watch = Stopwatch.StartNew();

            Compendium outfitCompendium = new Compendium();
            Compendium avatarCompendium;
            InventoryService.compendiumLoader.TryGetCompendium("avatar-compendium_0.0", out avatarCompendium);
            Compendium deckCustomizationCompendium;
            InventoryService.compendiumLoader.TryGetCompendium("deck-customization-compendium_0.0", out deckCustomizationCompendium);

            foreach (KeyValuePair<string, string> valuePair in avatarCompendium.ToClientServiceDictionary())
            {
                outfitCompendium.SetPair(valuePair.Key, valuePair.Value);
            }

            foreach (KeyValuePair<string, string> valuePair in deckCustomizationCompendium.ToClientServiceDictionary())
            {
                outfitCompendium.SetPair(valuePair.Key, valuePair.Value);
            }
            watch.Stop();
            return outfitCompendium;
        }

        /// <summary>
        /// Maps each card ID to the dust value and max count of the first table whose filter
        /// selects it.
        /// </summary>
        private async Task<ConcurrentDictionary<string, DustEntry>> QueryForDustEntries(DustTable_V_0_1[] dustTables)
        {
            // Wait until the cardDatabase is populated; it may take longer to download from server then for ingestion.
            while (ManagerSingleton<CardDatabaseManager>.instance == null || !ManagerSingleton<CardDatabaseManager>.instance.cardDatabaseInitialized)
                await Task.Yield();

            Stopwatch watch = Stopwatch.StartNew();
            // This local shadows the field; the field only changes when the caller assigns the
            // returned map.
            ConcurrentDictionary<string, DustEntry> dustEntries = new ConcurrentDictionary<string, DustEntry>();
            foreach (DustTable_V_0_1 table in dustTables)
            {
                var selectTask = ManagerSingleton<CardDatabaseManager>.instance.SelectAsync(table.filter, true);
                // Waiting through WhenAny does not rethrow, so a failed query reaches the check below.
                await Task.WhenAny(selectTask);
                IEnumerable<CardDataRow> results;
                // A failed query counts as matching no cards, so one bad filter does not stop the
                // remaining tables.
                if (selectTask.IsFaulted)
                    results = new CardDataRow[0];
                else
                    results = selectTask.Result;

                foreach (CardDataRow card in results)
                {
                    DustEntry entry = new DustEntry
                    {
                        dustValue = table.dustValue,
                        maxCards = table.maxCards
                    };
                    // TryAdd keeps the first entry, so table order sets priority: a card matched
                    // by table 0 with maxCards 3 and by table 1 with maxCards 4 keeps 3.
                    dustEntries.TryAdd(card.CardID, entry);
                }
            }
            watch.Stop();
            return dustEntries;
        }
    }
}
