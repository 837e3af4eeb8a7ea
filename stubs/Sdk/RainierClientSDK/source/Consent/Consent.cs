// Stand-in for the game's server SDK: the consent (signed contracts) service over RainierClientSDK.ServerState.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.DataTypes.Consent;

namespace RainierClientSDK.source.Consent
{
    public static class Consent
    {
        public static Task<List<ConsentData>> GetConsentAsync(Action<ErrorResponse> onError)
        {
            return Task.FromResult(ServerState.Copy(ServerState.Current.consent));
        }

        public static Task<bool> SetConsentAsync(List<ConsentData> consentData, Action<ErrorResponse> onError)
        {
            var stored = ServerState.Current.consent;
            foreach (var contract in consentData)
            {
                stored.RemoveAll(c => c.contractId == contract.contractId);
                stored.Add(ServerState.Copy(contract));
            }
            return Task.FromResult(true);
        }
    }
}
