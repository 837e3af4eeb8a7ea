/*
 * Checks decks and cards against per-format rules loaded from the services config, and reads or
 * changes the player's active deck through the cached player info and inventory. The Initialize
 * coroutine loads the rules manifest, the rule documents and the player's decks, and fills a
 * case-insensitive cache of RulesFormat keyed by DeckFormat name. The query and validation methods
 * read only that cache and return false, null or -1 for a format that has no cached rules.
 * OnUpdateConfig clears the cache and starts a reload without waiting, so a query made right after
 * it can find a format missing.
 */
using RainierClientSDK.source.Player;
using SharedLogicUtils.source.Logging.Implementations;
using System;
using System.Collections.Generic;
using SharedLogicUtils.Config;
using SharedSDKUtils;
using LANNOLIX.Localization;
using CardDatabase.DataAccess;
using RainierClientSDK.Inventory.DataTypes;
using LANNOLIX.DeckValidation;
using MatchLogic;
using SharedSDKUtils.DeckValidation;
using RainierClientSDK.Inventory;
using SharedLogicUtils.source.Logging;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using System.Threading.Tasks;
using DeckValidationService = SharedSDKUtils.DeckValidation.DeckValidationService;

namespace LANNOLIX.DeckValidation
{
    public class DefaultDeckValidationController: IDeckValidationController
    {
        private const string RULES_KEY = "rules";
        private const string SIZE_RULE_LOC_ID = "size_rule";
        private const string CARD_COUNT_RULE_LOC_ID = "card_count_rule";

        /// <summary>
        /// Keys come from DeckFormat.ToString() in GetRulesAsync, and OrdinalIgnoreCase lets the
        /// lowercased names from GetDeckSizeForFormat and GetMaxNamedCardCount match them. Only
        /// responses that pass the checks in GetRulesAsync are stored.
        /// </summary>
        private readonly Dictionary<string, RulesFormat> _rulesCache = new(StringComparer.OrdinalIgnoreCase);

        private SharedLogicUtils.source.DeckValidation.IRulesDocIdProvider _rulesDocIdProvider;

        /// <summary>
        /// Starts as a NullLogger and is never reassigned here, so the manifest error callback and
        /// the providers built below all log to it.
        /// </summary>
        private ILogger _sdkLogger = new NullLogger();

        /// <summary>
        /// Each task is polled by yielding null until it completes, so the caller must keep
        /// advancing the enumerator to its end. A failed step is handed to IgnoreExceptionsFromTask
        /// and the sequence goes on, so later steps can run with partial data.
        /// </summary>
        public System.Collections.IEnumerator Initialize()
        {
            var svcConfigLoader = ManagerSingleton<ConfigManager>.instance
                .GetServicesConfigLoader();
            // The manifest is awaited before the provider below is built on the same loader.
            var manifestTask = svcConfigLoader.GetValueAsync<Dictionary<DeckFormat, List<string>>>(
                SharedLogicUtils.source.DeckValidation.RulesManifestIdProvider.ManifestDocId,
                "manifest",
                (response) => _sdkLogger.Log($"{response}",
                    SharedLogicUtils.source.Logging.LogFlag.Error));

            while (!manifestTask.IsCompleted)
            {
                yield return null;
            }
            manifestTask.IgnoreExceptionsFromTask("GetManifestAsync");

            this._rulesDocIdProvider =
                new SharedLogicUtils.source.DeckValidation.RulesManifestIdProvider(
                    svcConfigLoader,
                    this._sdkLogger);

            // Holds the manifest id plus one rule document id per format, and skips formats whose
            // id is null. For example, with three formats where one has no document, the list
            // holds three ids.
            var docIds =
                new List<string>() { SharedLogicUtils.source.DeckValidation.RulesManifestIdProvider.ManifestDocId };
            for (var idx = 0; idx < (int)SharedSDKUtils.DeckFormat.FormatMax; ++idx)
            {
                var ruleDocId =
                    this._rulesDocIdProvider
                        .GetRuleDocId((SharedSDKUtils.DeckFormat)idx);

                if (ruleDocId != null)
                {
                    docIds.Add(ruleDocId);
                }
            }

            var configDocs = new List<ConfigDocument>();
            configDocs.Capacity = docIds.Count;
            // Fetches every listed document in one batch into configDocs. Setting the capacity
            // first means the list does not grow while it is filled.
            var documentsTask = svcConfigLoader.GetDocumentsNonAllocAsync(docIds, configDocs);
            while (!documentsTask.IsCompleted)
            {
                yield return null;
            }
            documentsTask.IgnoreExceptionsFromTask("GetDocumentsNonAllocAsync");

            // Fills _rulesCache. This must finish before the loop below, which reads only what is
            // cached.
            var rulesTask = LoadDeckRulesConfigsAsync(this._rulesDocIdProvider);
            while (!rulesTask.IsCompleted)
            {
                yield return null;
            }
            rulesTask.IgnoreExceptionsFromTask("LoadDeckRulesConfigsAsync");

            // Builds the extra data that validation needs for each cached format, one format at a
            // time.
            foreach (var rulesFormat in _rulesCache.Values)
            {
                if (rulesFormat == null) continue;
                var validationDataTask = rulesFormat.BuildDataForValidationAsync(svcConfigLoader, this._rulesDocIdProvider);

                while (!validationDataTask.IsCompleted)
                {
                    yield return null;
                }
                validationDataTask.IgnoreExceptionsFromTask("BuildDataForValidationAsync");
            }

            // The response callback is empty, so a failure shows only on the task.
            var playerInfoTask = RainierClientSDK.source.Player.Player.GetPlayerInfoAsync(
                response => {});

            while (!playerInfoTask.IsCompleted)
            {
                yield return null;
            }
            playerInfoTask.IgnoreExceptionsFromTask("GetPlayerInfoAsync");

            var deckCache = new Dictionary<string, DeckInfo>();
            // Errors go to OnInventoryServiceError, which does nothing, and the result is checked
            // through IsFaulted below.
            var collectionsTask = InventoryService.deck.GetCollectionsAsync(
                deckCache,
                OnInventoryServiceError,
                true);

            while (!collectionsTask.IsCompleted)
            {
                yield return null;
            }

            if (!collectionsTask.IsFaulted)
            {
                foreach (var kp in collectionsTask.Result)
                {
                    // The deck's current name is used as a key into deckDefinitions. After the
                    // assignment below it holds the localized string, so a later pass matches it
                    // only if that string equals the key.
                    if (InventoryService.deckDefinitions.TryGetValue(kp.Value.deckName, out var deckRecipe))
                    {
                        // Load the deck name
                        var locDeckName =
                            LANNOLIX.Localization.LocalizationManager.Instance.GetString(kp.Value.deckName);
                        kp.Value.deckName = locDeckName;
                    }
                }

                // Runs only after the names are localized, and its outcome is not checked.
                var saveDecksTask = ManagerSingleton<PlayerInventoryManager>.instance.SaveDecksToServiceAsync();
                while (!saveDecksTask.IsCompleted)
                {
                    yield return null;
                }
            }

            // Reads the cache again rather than collectionsTask's result, so it also works when the fetch
            // failed.
            InventoryService.deck.GetCachedCollections(ref deckCache);
            var decks = new List<DeckInfo>();
            foreach (var kp in deckCache)
            {
                decks.Add(kp.Value);
            }
            ;

            // A DataRowDeck wrapper is made for each deck to recompute working-deck validity. The
            // wrappers are not kept.
            for (int i = 0; i < decks.Count; i++)
            {
                var wrapper = new DataRowDeck(decks[i]);
                wrapper.UpdateWorkingDeckValidity();
            }
        }

        /// <summary>
        /// Returns true only when the cached player info names an active deck for the mode and that
        /// id is in the cached collections. An empty id returns false, and any
        /// NullReferenceException thrown while reading is caught and also gives false.
        /// </summary>
        public bool TryGetActiveDeck(MatchLogic.GameMode gameMode, out DeckInfo activeDeck)
        {
            activeDeck = null;
            try
            {
                var info = Player.GetCachedPlayerInfo();
                var activeDeckId = info.GetActiveDeckForMode(gameMode);

                if (!string.IsNullOrEmpty(activeDeckId))
                {
                    if (InventoryService.deck.TryGetCachedCollection(activeDeckId, out activeDeck))
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (NullReferenceException _)
            {
            }

            return false;
        }

        /// <summary>
        /// An id that is not in the cached collections reports false at once. Otherwise this
        /// returns before the service call finishes, and onComplete runs later.
        /// </summary>
        public void SetActiveDeck(MatchLogic.GameMode gameMode,
            string deckID, Action<bool> onComplete)
        {
            var deckCache = new Dictionary<string, DeckInfo>();
            InventoryService.deck.GetCachedCollections(ref deckCache);
            if (!deckCache.ContainsKey(deckID))
            {
                onComplete?.Invoke(false);
                return;
            }

            SetActiveDeckAsync(gameMode, deckID, onComplete);
        }

        /// <summary>
        /// Throws for a null card or format. Returns false when the format has no cached rules
        /// (matched ignoring case) or when the rule check throws InvalidOperationException.
        /// </summary>
        public bool IsCardValidForFormat(string format, CardDataRow card)
        {
            if (card == null)
            {
                throw new ArgumentNullException(nameof(card));
            }

            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            if (!_rulesCache.ContainsKey(format))
            {
                return false;
            }
            var rule = _rulesCache[format];
            try
            {
                return rule.IsCardValidForFormat(card);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }


        /// <summary>
        /// Returns null for an uncached format. A null format throws from the dictionary lookup.
        /// </summary>
        public string GetFormatValidityQuery(string format)
        {
            if (!_rulesCache.ContainsKey(format))
            {
                return null;
            }

            return _rulesCache[format].validCardsForFormatQuery;
        }

        /// <summary>
        /// Returns true only when the returned package has zero entries. For an uncached format, or
        /// when validation throws, errors is set to default rather than to an empty package, and
        /// the result is false.
        /// </summary>
        public bool ValidateDeck(DeckInfo deck, string format, out DeckValidationService.DeckValidPackage errors)
        {
            if (!this._rulesCache.TryGetValue(format, out var formatRule))
            {
                errors = default;
                return false;
            }

            var ownedCards = new Dictionary<string, int>();
            // Owned counts come from the cached inventory, so ownership is judged against whatever
            // was last cached.
            InventoryService.GetCachedOwnedCards(ref ownedCards);
            try
            {
                errors = DeckValidationService.ValidateDeck(
                    formatRule,
                    ownedCards,
                    deck,
                    ManagerSingleton<CardDatabaseManager>.instance.cardDatabase,
                    ManagerSingleton<ConfigManager>.instance.GetServicesConfigLoader());
                return errors.entries.Length == 0;
            }
            catch (Exception)
            {
                errors = default;
                return false;
            }
        }

        /// <summary>
        /// Validates with the same rules but without owned-card counts. Unlike ValidateDeck it does
        /// not catch exceptions, and it returns false for an uncached format.
        /// </summary>
        public bool ValidateDeckIgnoreUnowned(DeckInfo deck, string format)
        {
            if (!this._rulesCache.TryGetValue(format, out var formatRule))
            {
                return false;
            }

            return DeckValidationService.ValidateDeckIgnoreUnowned(
                    formatRule,
                    deck,
                    ManagerSingleton<CardDatabaseManager>.instance.cardDatabase,
                    ManagerSingleton<ConfigManager>.instance.GetServicesConfigLoader())
                .entries.Length == 0;
        }

        /// <summary>
        /// Returns the count of the first rule whose ruleLocID is "size_rule", or -1 when the
        /// format is uncached or has no such rule. A null format throws at ToLower.
        /// </summary>
        public int GetDeckSizeForFormat(string format)
        {
            var formatStr = format.ToLower();

            if (!_rulesCache.TryGetValue(formatStr, out var rules))
            {
                return -1;
            }

            foreach (var deckRule in rules.deckRules)
            {
                if (deckRule.ruleLocID == SIZE_RULE_LOC_ID)
                {
                    return deckRule.count;
                }
            }

            return -1;
        }

        /// <summary>
        /// Works like GetDeckSizeForFormat, but matches the "card_count_rule" entry.
        /// </summary>
        public int GetMaxNamedCardCount(string format)
        {
            var formatStr = format.ToLower();

            if (!_rulesCache.TryGetValue(formatStr, out var rules))
            {
                return -1;
            }

            foreach (var deckRule in rules.deckRules)
            {
                if (deckRule.ruleLocID == CARD_COUNT_RULE_LOC_ID)
                {
                    return deckRule.count;
                }
            }

            return -1;
        }

        public void ClearCache()
        {
            _rulesCache.Clear();
        }

        /// <summary>
        /// Rebuilds the provider on the current loader before the reload, which starts without
        /// waiting. The cache stays empty until the reload's lookups complete.
        /// </summary>
        public void OnUpdateConfig()
        {
            ClearCache();

            _rulesDocIdProvider = new SharedLogicUtils.source.DeckValidation.RulesManifestIdProvider(
                ManagerSingleton<ConfigManager>.instance.GetServicesConfigLoader(), _sdkLogger);

            LoadDeckRulesConfigs();
        }

        /// <summary>
        /// Returns cached rules when present and otherwise fetches them. A null document id or a
        /// null response returns null and caches nothing.
        /// </summary>
        private async Task<RulesFormat> GetRulesAsync(
            SharedSDKUtils.DeckFormat format, SharedLogicUtils.source.DeckValidation.IRulesDocIdProvider rulesDocIdProvider)
        {
            var formatStr = format.ToString();
            if (!_rulesCache.ContainsKey(formatStr))
            {
                var ruleDocId = rulesDocIdProvider.GetRuleDocId(format);
                if (ruleDocId == null)
                {
                    return null;
                }

                // Load the data and store it in the cache.
                var response = await ManagerSingleton<ConfigManager>.instance.GetServicesConfigLoader()
                    .GetValueAsync<RulesFormat>(ruleDocId, RULES_KEY, response => { });

                if (response != null)
                {
                    // A response for a different format, or one with no deck rules, returns an
                    // uncached RulesFormat marked FormatMax, so the next call fetches it again.
                    // For example, asking for format A and receiving a document that says format B
                    // takes this branch.
                    if (format != response.format || response.deckRules == null || response.deckRules.Count == 0)
                    {
                        return new RulesFormat { format = DeckFormat.FormatMax };
                    }
                    _rulesCache.Add(formatStr, response);
                }
            }

            _rulesCache.TryGetValue(formatStr, out var rule);
            return rule;
        }

        /// <summary>
        /// If the awaited call throws, onComplete is never invoked. For GameMode.Invalid the result
        /// is true only when the deck is now active for both Standard and LimitedTournament.
        /// </summary>
        private async void SetActiveDeckAsync(MatchLogic.GameMode gameMode, string deckID, Action<bool> onComplete)
        {
            var info = await Player.SetActiveDeckAsync(gameMode, deckID, response => { });
            var activeDeck = false;
            if (gameMode == MatchLogic.GameMode.Invalid)
            {
                activeDeck = (info.GetActiveDeckForMode(MatchLogic.GameMode.Standard) == deckID) &&
                             (info.GetActiveDeckForMode(MatchLogic.GameMode.LimitedTournament) == deckID);
            }
            else
            {
                activeDeck = (info.GetActiveDeckForMode(gameMode) == deckID);
            }
            
            onComplete?.Invoke(activeDeck);
        }

        /// <summary>
        /// Starts the reload from the synchronous OnUpdateConfig and discards any exception, so a
        /// failed reload leaves the cache partly filled.
        /// </summary>
        private async void LoadDeckRulesConfigs()
        {
            try
            {
                await LoadDeckRulesConfigsAsync( this._rulesDocIdProvider);
            }
            catch (Exception _)
            {

            }
        }

        /// <summary>
        /// Formats are loaded one after another from 0 up to FormatMax minus one. Each is awaited
        /// so that writes to the cache do not overlap.
        /// </summary>
        private async Task LoadDeckRulesConfigsAsync(SharedLogicUtils.source.DeckValidation.IRulesDocIdProvider rulesDocIdProvider)
        {
            for (var idx = 0; idx < (int)SharedSDKUtils.DeckFormat.FormatMax; ++idx)
            {
                var format = (SharedSDKUtils.DeckFormat)idx;
                await GetRulesAsync(format, rulesDocIdProvider);
            }
        }

        /// <summary>
        /// Does nothing, because Initialize reads the fetch outcome from the task's IsFaulted
        /// instead.
        /// </summary>
        private void OnInventoryServiceError(ErrorResponse response)
        {
        }

    }
}
