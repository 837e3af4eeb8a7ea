/*
 * Groups gameplay type, game mode, deck, lobby code and friend screen name as one value-type
 * record.
 */
using MatchLogic;
using SharedSDKUtils;

namespace LANNOLIX.UI.PlaySubGroups
{
    public struct MatchmakingOverlayContext
    {
        public GameplayType gameplayType;
        public GameMode gameMode;
        public DeckInfo deck;
        public string lobbyCode;
        public string friendScreenName;
    }
}
