// Stand-in for the game's server SDK: answer of an expansion challenge call.
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;

namespace RainierClientSDK.source.ExpansionChallenge
{
    public class PurchaseProExpansionResult
    {
        public enum Status
        {
            success,
            insufficientFunds,
            error
        }

        public Status status;
        public string message;
        public Dictionary<CurrencyType, long> missingFunds = new Dictionary<CurrencyType, long>();
        public bool success => status == Status.success;
    }
}
