// Stand-in for the game's server SDK: the config service, serving the config documents held in RainierClientSDK.ServerState.
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;

namespace RainierClientSDK.source.Config
{
    public static class ConfigService
    {
        public static bool TryGetDocument(string docId, out ConfigDocument document)
        {
            document = null;
            if (docId == null || !ServerState.Current.configDocuments.TryGetValue(docId, out var source)) return false;
            document = new ConfigDocument();
            foreach (var key in source) document.keys[key.Key] = new ConfigKey { contentString = key.Value.ToString(Formatting.None) };
            return true;
        }

        public static Task<ConfigDocument> GetDocumentAsync(string docId, Action<ErrorResponse> onError)
        {
            if (TryGetDocument(docId, out var document)) return Task.FromResult(document);
            onError?.Invoke(new ErrorResponse { errorCode = 404, message = $"Config document {docId} not found" });
            return Task.FromResult<ConfigDocument>(null);
        }
    }
}
