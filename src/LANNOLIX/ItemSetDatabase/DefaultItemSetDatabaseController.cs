/*
 * Loads item sets from several remote config documents into one dictionary that lookups then read.
 * RequestItemSetDatabase is a coroutine that runs FetchItemSetDatabaseConfig through a
 * TimeGatedRequest built on first use. The fetch merges three fixed documents, then one document
 * per set listed in the set manifest; where two documents define the same set id, the later one
 * wins. ItemSets stays null until a fetch completes, so TryGetItemSet answers false until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;
using LANNOLIX.Coroutines;
using System.Threading.Tasks;
using SharedLogicUtils.Config;

namespace LANNOLIX.ItemSetDatabase
{
    public class DefaultItemSetDatabaseController : IItemSetDatabaseController
    {
        /// <summary>
        /// ConfigUtils.GetDocumentID combines each name and version pair into the id of the
        /// document that gets read.
        /// </summary>
        private const string ITEM_SET_DATABASE_DOC_NAME =                   "item-set-database";
        private const string ITEM_SET_DATABASE_DOC_VERSION =                "0.0";
        private const string ITEM_SET_DATABASE_AVATAR_DOC_NAME =            "item-set-database-avatar";
        private const string ITEM_SET_DATABASE_AVATAR_DOC_VERSION =         "0.0";
        private const string ITEM_SET_DATABASE_DECK_CUSTOMIZATION_DOC_NAME= "item-set-database-deck-customization";
        private const string ITEM_SET_DATABASE_DECK_CUSTOMIZATION_DOC_VERSION = "0.0";
        private const string CARD_ITEM_VERSION =                            "0.0";
        /// <summary>
        /// This key is read inside every item set document, including the per-set ones.
        /// </summary>
        private const string ITEM_SET_DATABASE_DOC_KEY =                    "itemsets";

        private global::ProfileServiceManager.TimeGatedRequest itemSetConfigDocRequest;
        public Dictionary<string, ItemSet> ItemSets { get; private set; }

        public IEnumerator RequestItemSetDatabase()
        {
            // The request object is built once and reused, so later calls go through the same time
            // gate. The 2f value is handed to its constructor.
            if (itemSetConfigDocRequest == null)
            {
                itemSetConfigDocRequest = new global::ProfileServiceManager.TimeGatedRequest(FetchItemSetDatabaseConfig, 2f);
            }
            yield return itemSetConfigDocRequest.DoRequest();
            switch (itemSetConfigDocRequest.GetResult())
            {
                case global::ProfileServiceManager.TimeGatedRequest.ResultCode.REQUEST_BLOCKED_TIME_GATE:
                    break;
                case global::ProfileServiceManager.TimeGatedRequest.ResultCode.REQUEST_BLOCKED_ALREADY_REQUESTING:
                    break;
                case global::ProfileServiceManager.TimeGatedRequest.ResultCode.REQUEST_FAILED:
                    break;
                case global::ProfileServiceManager.TimeGatedRequest.ResultCode.REQUEST_SUCCESS:
                    break;
                default:
                    break;
            }
        }

        public bool TryGetItemSet(string id, out ItemSet itemSet)
        {
            if (ItemSets == null)
            {
                itemSet = default;
                return false;
            }
            
            // Keys are matched in lower case, so a set stored under a key with capitals cannot be
            // found. A null id throws NullReferenceException here.
            return ItemSets.TryGetValue(id.ToLower(), out itemSet);
        }

        /// <summary>
        /// Reads the sets under ITEM_SET_DATABASE_DOC_KEY from one document and writes them into
        /// the caller's dictionary, which all calls in one fetch share.
        /// </summary>
        private async Task AddedConfigToItemSets(string docId, Dictionary<string, ItemSet> itemSets)
        {
            Task<Dictionary<string, ItemSet>> configTask = global::ConfigManager.GetValueAsync<Dictionary<string, ItemSet>>(docId, ITEM_SET_DATABASE_DOC_KEY, (r) => { });

            // Waiting through WhenAny does not rethrow, so a faulted document reaches the check below.
            await Task.WhenAny(configTask);
            // A missing document reads as null and is skipped like a faulted one.
            if (!configTask.IsFaulted && configTask.Result != null)
            {
                foreach (KeyValuePair<string, ItemSet> set in configTask.Result)
                {
                    // A set id that an earlier document already defined takes the later definition.
                    itemSets[set.Key] = set.Value;   
                }
            }
        }
        
        private async Task<bool> FetchItemSetDatabaseConfig()
        {
            Dictionary<string, ItemSet> itemSets = new Dictionary<string, ItemSet>();

            await AddedConfigToItemSets(ConfigUtils.GetDocumentID(ITEM_SET_DATABASE_DOC_NAME, ITEM_SET_DATABASE_DOC_VERSION), itemSets);
            await AddedConfigToItemSets(ConfigUtils.GetDocumentID(ITEM_SET_DATABASE_AVATAR_DOC_NAME, ITEM_SET_DATABASE_AVATAR_DOC_VERSION), itemSets);
            await AddedConfigToItemSets(ConfigUtils.GetDocumentID(ITEM_SET_DATABASE_DECK_CUSTOMIZATION_DOC_NAME, ITEM_SET_DATABASE_DECK_CUSTOMIZATION_DOC_VERSION), itemSets);
            
            // If the manifest has no "sets" entry, the indexer below throws KeyNotFoundException.
            // The fetch then fails and ItemSets keeps its previous value.
            Dictionary<string, string[]> setManifest = await global::ConfigManager.GetDataFromConfigAsync<Dictionary<string, string[]>>(global::ConfigManager.ConfigDocumentType.set_manifest, "manifest", "");
            
            foreach (string setId in setManifest["sets"])
            {
                // For example, a manifest id alpha gives the name item-set-database-alpha, which
                // is read with CARD_ITEM_VERSION.
                string docId = ConfigUtils.GetDocumentID($"item-set-database-{setId}", CARD_ITEM_VERSION);
                await AddedConfigToItemSets(docId, itemSets);
            }

            // The dictionary is published only after all documents are merged, so TryGetItemSet
            // never sees a half-filled set.
            ItemSets = itemSets;

            return true;
        }
    }
}
