// Stand-in for the game's server SDK: the player record (active deck per game mode).
using System.Collections.Generic;
using MatchLogic;

namespace RainierClientSDK.source.Player
{
    public class PlayerInfo
    {
        public Dictionary<GameMode, string> activeDecks = new Dictionary<GameMode, string>();

        public string GetActiveDeckForMode(GameMode gameMode)
        {
            activeDecks.TryGetValue(gameMode, out var deckId);
            return deckId;
        }
    }
}
