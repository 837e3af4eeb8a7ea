// Stands in for the maker's shared logic library: rewards of one expansion challenge tier ("-" means none).
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.ExpansionChallenge
{
    public class ExpansionTier
    {
        public List<string> freeTierRewardIds = new List<string>();
        public List<string> paidTierRewardIds = new List<string>();
    }
}
