// Stand-in for the game's server SDK: the inventory service, a client cache over RainierClientSDK.ServerState.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RainierClientSDK.Inventory.DataTypes;
using RainierClientSDK.source.Inventory;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedSDKUtils;

namespace RainierClientSDK.Inventory
{
    public static class InventoryService
    {
        public static readonly InventoryCollection<DeckInfo> deck = new InventoryCollection<DeckInfo>("decks", s => s.decks, d => d.deckID, (d, id) => d.deckID = id);
        public static readonly InventoryCollection<Outfit> outfits = new InventoryCollection<Outfit>("outfits", s => s.outfits, o => o.outfitId, (o, id) => o.outfitId = id);
        public static readonly CompendiumLoader compendiumLoader = new CompendiumLoader();
        public static Dictionary<string, DeckInfo> deckDefinitions => ServerState.Current.deckDefinitions;

        private static readonly Dictionary<string, int> _ownedCards = new Dictionary<string, int>();
        private static readonly Dictionary<string, int> _ownedOutfitItems = new Dictionary<string, int>();
        private static readonly Dictionary<string, int> _deckCustomizations = new Dictionary<string, int>();

        internal static void SyncFromServer()
        {
            Fill(_ownedCards, ServerState.Current.cards);
            Fill(_ownedOutfitItems, ServerState.Current.outfitItems);
            Fill(_deckCustomizations, ServerState.Current.deckCustomizations);
            deck.SyncFromServer();
            outfits.SyncFromServer();
        }

        private static void Fill(Dictionary<string, int> target, Dictionary<string, int> source)
        {
            target.Clear();
            foreach (var kv in source) target[kv.Key] = kv.Value;
        }

        private static void CopyOut(Dictionary<string, int> source, ref Dictionary<string, int> target)
        {
            if (target == null) target = new Dictionary<string, int>();
            Fill(target, source);
        }

        public static void GetCachedOwnedCards(ref Dictionary<string, int> ownedCards) => CopyOut(_ownedCards, ref ownedCards);

        public static void GetCachedOwnedOutfitItems(ref Dictionary<string, int> ownedItems) => CopyOut(_ownedOutfitItems, ref ownedItems);

        public static void GetCachedDeckCustomizations(ref Dictionary<string, int> customizations) => CopyOut(_deckCustomizations, ref customizations);

        public static Task<Dictionary<string, int>> GetOwnedCardsAsync(Dictionary<string, int> ownedCards, Action<ErrorResponse> onError)
        {
            Fill(_ownedCards, ServerState.Current.cards);
            CopyOut(_ownedCards, ref ownedCards);
            return Task.FromResult(ownedCards);
        }

        public static Task<Dictionary<string, int>> GetDeckCustomizationsAsync(Dictionary<string, int> customizations, Action<ErrorResponse> onError)
        {
            Fill(_deckCustomizations, ServerState.Current.deckCustomizations);
            CopyOut(_deckCustomizations, ref customizations);
            return Task.FromResult(customizations);
        }

        public static Task<bool> SetHasRandomizedAvatar(bool hasRandomizedAvatar, Action<ErrorResponse> onError)
        {
            ServerState.Current.hasRandomizedAvatar = hasRandomizedAvatar;
            return Task.FromResult(true);
        }

        public static Task<long> DustItemsAsync(List<string> itemIds, ActionGroupType actionGroupType, Action<ErrorResponse> onError)
        {
            long credited = 0;
            foreach (var id in itemIds) credited += DustItem(id);
            Fill(_ownedCards, ServerState.Current.cards);
            Fill(_ownedOutfitItems, ServerState.Current.outfitItems);
            Fill(_deckCustomizations, ServerState.Current.deckCustomizations);
            return Task.FromResult(credited);
        }

        public static Task<long> DustAllItemsAsync(ActionGroupType actionGroupType, Action<ErrorResponse> onError)
        {
            var state = ServerState.Current;
            var ids = new List<string>(state.cards.Keys);
            ids.AddRange(state.outfitItems.Keys);
            ids.AddRange(state.deckCustomizations.Keys);
            return DustItemsAsync(ids, actionGroupType, onError);
        }

        private static long DustItem(string id)
        {
            var state = ServerState.Current;
            if (!state.dust.TryGetValue(id, out var entry)) return 0;
            foreach (var counts in new[] { state.cards, state.outfitItems, state.deckCustomizations })
            {
                if (!counts.TryGetValue(id, out var owned) || owned <= entry.maxCards) continue;
                var surplus = owned - entry.maxCards;
                ServerState.AddCount(counts, id, -surplus);
                long value = (long)surplus * entry.dustValue;
                state.Credit(CurrencyType.Trade, value);
                return value;
            }
            return 0;
        }
    }
}
