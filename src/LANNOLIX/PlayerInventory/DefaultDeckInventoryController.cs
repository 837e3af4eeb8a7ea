using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using LANNOLIX.Coroutines;
using RainierClientSDK.Inventory;
using SharedLogicUtils.DataTypes;
using SharedSDKUtils;
using UnityEngine;
using _Rainier._Core.Scripts.Utils;
using SharedSDKUtils.DeckValidation;

namespace LANNOLIX.PlayerInventory
{
    /// <summary>
    /// Live deck inventory. Edits save to disk at once, and a save to the service runs at most once
    /// per pending delayed save.
    /// </summary>
    public class DefaultDeckInventoryController : IDeckInventoryController
    {
        private const float SAVE_DECKS_TO_SERVICE_DELAY_SECONDS = 30f;
        private Coroutine saveDecksCoroutine;

        public void SaveDecksToDisk(bool force, Action<ErrorResponse> onError)
        {
            // Auto-save defaults to on (1) when the pref is unset. A value of 0 or less turns it
            // off unless force is set.
            if (force || PlayerPrefs.GetInt("prefs-deck-auto-save-to-disk", 1) > 0)
            {
                InventoryService.deck.WriteUnsavedCollectionsToDisk(onError);
            }
        }

        public async Task<bool> SaveDecksToServiceAsync(bool force, Action<ErrorResponse> onError)
        {
            if (force || PlayerPrefs.GetInt("prefs-deck-auto-save-to-service", 1) > 0)
            {
                // A direct save cancels the pending delayed save, because this save already covers
                // its changes.
                if (saveDecksCoroutine != null)
                {
                    AnywhereCoroutine.Instance.unmanaged.StopCoroutine(saveDecksCoroutine);
                    saveDecksCoroutine = null;
                }

                return await InventoryService.deck.SaveCollectionsAsync(onError);
            }
            // Returns false when auto-save is off and not forced. Nothing is sent to the service
            // then.
            return false;
        }

        public void SaveDeck(DeckInfo newDeck, Action<ErrorResponse> onError)
        {
            UpdateDeckInInventory(newDeck, onError);
            SaveDecksToDisk(false, onError);
            _ = SaveDecksToServiceAsync(false, onError)
                .WrapperAsync("SaveDecksToServiceAsync", nameof(SaveDeck));
        }

        public void UpdateDeckInInventory(DeckInfo deck, Action<ErrorResponse> onError)
        {
            deck.SetLastPlayed(HUBGameModeController.gameMode);

            InventoryService.deck.UpdateCollection(deck, onError);

            // Only one delayed save is pending at a time. Edits made within 30 s of the first one
            // are sent together in that one save.
            if (saveDecksCoroutine == null)
            {
                saveDecksCoroutine = AnywhereCoroutine.Instance.unmanaged.StartCoroutine(
                    SaveDecksToServiceAfterDelay(SAVE_DECKS_TO_SERVICE_DELAY_SECONDS, onError));
            }
        }

        public void DeleteDeckInInventory(DeckInfo deck, Action<ErrorResponse> onError)
        {
            InventoryService.deck.DeleteCollection(deck, onError);
            // The disk write goes through the manager with force, so deletions are written even
            // when auto-save to disk is off.
            ManagerSingleton<PlayerInventoryManager>.instance.SaveDecksToDisk(force: true);
            _ = SaveDecksToServiceAsync(false, onError)
                .WrapperAsync("SaveDecksToServiceAsync", nameof(DeleteDeckInInventory));
        }

        public void AddDebugCommands(DebugLayover debugLayover, Action<ErrorResponse> onError)
        {
            AddDeckFromCommandLineOptions(onError);
        }

        /// <summary>
        /// The coroutine handle stays set after it fires. It is cleared only by the save call it
        /// triggers, and only when auto-save to service is enabled.
        /// </summary>
        private IEnumerator SaveDecksToServiceAfterDelay(float delaySeconds, Action<ErrorResponse> onError)
        {
            yield return new WaitForSeconds(delaySeconds);

            _ = SaveDecksToServiceAsync(false, onError)
                .WrapperAsync("SaveDecksToServiceAsync", nameof(SaveDecksToServiceAfterDelay));
        }

        public void Debug_ClearDecks(Action<ErrorResponse> onError)
        {
            InventoryService.deck.DeleteUnsavedCollectionsOnDisk(onError);

            // The decks are copied to a list first so that deleting them cannot change the
            // collection being looped over.
            var decksToRemove = new List<DeckInfo>();
            var cachedDecks = new Dictionary<string, DeckInfo>();
            InventoryService.deck.GetCachedCollections(ref cachedDecks);
            foreach (var deck in cachedDecks)
            {
                decksToRemove.Add(deck.Value);
            }

            foreach (var deck in decksToRemove)
            {
                DeleteDeckInInventory(deck, onError);
            }

            // The save is forced so deletions reach the service even with auto-save off. The cache
            // is cleared only after that save finishes.
            async Task<bool> ClearTask()
            {
                await SaveDecksToServiceAsync(true, onError);
                InventoryService.deck.ClearCache();
                return true;
            }
            
            _ = ClearTask().WrapperAsync("ClearTask", nameof(Debug_ClearDecks));
        }

        //  This is debug code for when the command line has a deck
        //  this will add it to the inventory and remove any existing standard format decks that
        //  share the same name as it.
        private void AddDeckFromCommandLineOptions(Action<ErrorResponse> onError)
        {
            DeckInfo newDeck = ManagerSingleton<CommandLineOptionsProvider>.instance.CustomDeck;
            if (newDeck != null)
            {
                // Same-named standard decks are removed before the new deck is added, so the new
                // deck is not deleted too.
                RemoveCommandLineDecks(onError);
                UpdateDeckInInventory(newDeck, onError);
                _ = SaveDecksToServiceAsync(false, onError)
                    .WrapperAsync("SaveDecksToServiceAsync", nameof(AddDeckFromCommandLineOptions));
            }
        }

        //  If the service contains anything that has the same name as the Deck from Command Line Option
        //  and that deck is a valid standard deck then delete it.
        private void RemoveCommandLineDecks(Action<ErrorResponse> onError)
        {
            RemoveStandardDecksOfName(ManagerSingleton<CommandLineOptionsProvider>.instance.CustomDeck.deckName,
                onError);
        }

        //  If the service contains a valid standard deck with the same name then delete it from the inventory.
        private void RemoveStandardDecksOfName(string deckName, Action<ErrorResponse> onError)
        {
            foreach (var deck in GetStandardDecksOfName(deckName))
            {
                DeleteDeckInInventory(deck, onError);
            }
        }

        //  This function will return a list of standard decks of the specified name.  The list must not be changed
        //  after calling this function.  Because we are trying to be heap memory allocation friendly, we cache the
        //  return value in deckSearchCache and clear it out on next iteration.  Only call this if you absolutely 
        //  need to.
        private List<DeckInfo> GetStandardDecksOfName(string deckName)
        {
            //  Allocation friendly way instead of L-Q 
            deckSearchCache.Clear();

            var allDecks = new Dictionary<string, DeckInfo>();
            InventoryService.deck.GetCachedCollections(ref allDecks);
            foreach (KeyValuePair<string, DeckInfo> kvp in allDecks)
            {
                // The name is compared only after full standard-format validation. Decks of other
                // formats with the same name are kept.
                if (ManagerSingleton<DeckValidationManager>.instance.ValidateDeck(kvp.Value, "standard",
                        out DeckValidationService.DeckValidPackage docket) && kvp.Value.deckName == deckName)
                {
                    deckSearchCache.Add(kvp.Value);
                }
            }

            return deckSearchCache;
        }

        /// <summary>
        /// Holds the results of GetStandardDecksOfName and is reused on every call, so a returned
        /// list is only good until the next call.
        /// </summary>
        private List<DeckInfo> deckSearchCache = new List<DeckInfo>(10);
    }
}
