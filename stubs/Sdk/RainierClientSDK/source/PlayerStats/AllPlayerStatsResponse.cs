// Stand-in for the game's server SDK: answer of PlayerStats.GetAllPlayerStatsAsync.
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes.PlayerStats;

namespace RainierClientSDK.source.PlayerStats
{
    public class AllPlayerStatsResponse
    {
        public Dictionary<string, TrackedStats> gameTypeAndModeStats = new Dictionary<string, TrackedStats>();
    }
}
