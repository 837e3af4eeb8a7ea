// Stand-in for the game's server SDK: the player stats service over RainierClientSDK.ServerState.
using System;
using System.Threading.Tasks;
using MatchLogic;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes.PlayerStats;

namespace RainierClientSDK.source.PlayerStats
{
    public static class PlayerStats
    {
        public static Task<AllPlayerStatsResponse> GetAllPlayerStatsAsync(Action<ErrorResponse> onError)
        {
            var response = new AllPlayerStatsResponse();
            foreach (var kv in ServerState.Current.stats) response.gameTypeAndModeStats[kv.Key] = ServerState.Copy(kv.Value);
            return Task.FromResult(response);
        }

        public static Task<TrackedStats> GetPlayerStatsAsync(GameplayType gameplayType, GameMode gameMode, Action<ErrorResponse> onError)
        {
            var key = TrackedStats.GetKey(gameplayType, gameMode);
            if (ServerState.Current.stats.TryGetValue(key, out var stats)) return Task.FromResult(ServerState.Copy(stats));
            onError?.Invoke(new ErrorResponse { message = $"No stats for {key}" });
            return Task.FromResult<TrackedStats>(null);
        }
    }
}
