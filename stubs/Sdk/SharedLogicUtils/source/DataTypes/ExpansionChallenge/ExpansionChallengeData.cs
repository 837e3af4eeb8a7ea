// Stands in for the maker's shared logic library: one expansion challenge's config (tiers and pass items).
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.ExpansionChallenge
{
    public class ExpansionChallengeData
    {
        public string serverId;
        public string expansionPassItemId;
        public string expansionPassPlusItemId;
        public List<ExpansionTier> expansionTiers = new List<ExpansionTier>();
    }
}
