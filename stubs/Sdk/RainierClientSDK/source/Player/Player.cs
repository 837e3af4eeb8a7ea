// Stand-in for the game's server SDK: the player service over RainierClientSDK.ServerState.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MatchLogic;
using SharedLogicUtils.DataTypes;

namespace RainierClientSDK.source.Player
{
    public static class Player
    {
        private static PlayerInfo _cached;

        internal static void SyncFromServer()
        {
            var state = ServerState.Current;
            _cached = new PlayerInfo { activeDecks = new Dictionary<GameMode, string>(state.activeDecks) };
        }

        public static PlayerInfo GetCachedPlayerInfo() => _cached;

        public static Task<PlayerInfo> GetPlayerInfoAsync(Action<ErrorResponse> onError)
        {
            SyncFromServer();
            return Task.FromResult(_cached);
        }

        public static Task<PlayerInfo> SetActiveDeckAsync(GameMode gameMode, string deckID, Action<ErrorResponse> onError)
        {
            var state = ServerState.Current;
            if (!state.decks.ContainsKey(deckID))
            {
                onError?.Invoke(new ErrorResponse { message = $"Deck {deckID} is not on the server" });
                return Task.FromResult(_cached);
            }
            if (gameMode == GameMode.Invalid)
            {
                foreach (GameMode mode in Enum.GetValues(typeof(GameMode)))
                    if (mode != GameMode.Invalid) state.activeDecks[mode] = deckID;
            }
            else state.activeDecks[gameMode] = deckID;
            SyncFromServer();
            return Task.FromResult(_cached);
        }
    }
}
