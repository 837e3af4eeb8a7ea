// Stands in for the maker's shared logic library: works out how many owned copies over the dust table's limit turn into trade currency.
using System.Collections.Generic;
using RainierCompendium;
using SharedLogicUtils.source.DataTypes.Dust;
using SharedLogicUtils.source.Services.Query.Responses;

namespace SharedLogicUtils.source.Dust
{
    public static class DustUtils
    {
        public static Dictionary<string, DustResult> ConvertItemsToTraderCurrency(List<string> items, Compendium cardCompendium, Compendium itemCompendium,
            IDictionary<string, DustEntry> dustEntries, DustValueType dustValueType, Dictionary<string, int> ownedItemsByGuid)
        {
            var results = new Dictionary<string, DustResult>();
            foreach (var item in items)
            {
                if (!dustEntries.TryGetValue(item, out var entry)) continue;
                string guid = null;
                if (!(cardCompendium != null && cardCompendium.TryGetGuid(item, out guid)) && !(itemCompendium != null && itemCompendium.TryGetGuid(item, out guid))) continue;
                if (guid == null || !ownedItemsByGuid.TryGetValue(guid, out var owned)) continue;
                int surplus = entry.maxCards >= 0 && owned > entry.maxCards ? owned - entry.maxCards : 0;
                results[item] = new DustResult { howManyTurnedToDust = surplus };
            }
            return results;
        }
    }
}
