// Stand-in for the game's server SDK: the commerce service (currency balances) over RainierClientSDK.ServerState.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes;

namespace RainierClientSDK.source.Commerce
{
    public static class Commerce
    {
        private static ReadOnlyDictionary<CurrencyType, long> _cachedCurrency = new ReadOnlyDictionary<CurrencyType, long>(new Dictionary<CurrencyType, long>());

        internal static void SyncFromServer()
        {
            _cachedCurrency = new ReadOnlyDictionary<CurrencyType, long>(new Dictionary<CurrencyType, long>(ServerState.Current.currencies));
        }

        public static ReadOnlyDictionary<CurrencyType, long> GetCachedCurrency() => _cachedCurrency;

        public static Task<ReadOnlyDictionary<CurrencyType, long>> GetCurrencyAsync(Action<ErrorResponse> onError)
        {
            SyncFromServer();
            return Task.FromResult(_cachedCurrency);
        }

        public static bool TryGetTraderCurrencyExchangeValue(string itemId, out int value)
        {
            return ServerState.Current.exchangeValues.TryGetValue(itemId, out value);
        }
    }
}
