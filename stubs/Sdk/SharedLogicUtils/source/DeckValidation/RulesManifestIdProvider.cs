// Stands in for the maker's shared logic library: finds a format's rules document through the cached rules manifest.
using System.Collections.Generic;
using SharedLogicUtils.Config.Controllers;
using SharedLogicUtils.source.Logging;
using SharedSDKUtils;

namespace SharedLogicUtils.source.DeckValidation
{
    public class RulesManifestIdProvider : IRulesDocIdProvider
    {
        public const string ManifestDocId = "deck-rules-manifest_0.0";
        private const string ManifestKey = "manifest";

        private readonly Dictionary<DeckFormat, List<string>> manifest;

        public RulesManifestIdProvider(ConfigLoader loader, ILogger logger)
        {
            if (!loader.TryGetCachedValue(ManifestDocId, ManifestKey, out manifest) || manifest == null)
            {
                logger.Log($"Deck rules manifest {ManifestDocId} is not loaded", LogFlag.Error);
                manifest = new Dictionary<DeckFormat, List<string>>();
            }
        }

        public string GetRuleDocId(DeckFormat format) =>
            manifest.TryGetValue(format, out var ids) && ids != null && ids.Count > 0 ? ids[ids.Count - 1] : null;
    }
}
