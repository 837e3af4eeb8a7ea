/*
 * Static state of the match this client is in: the player list, whether this client is player 1,
 * the gameplay type, the game mode and the lobby code. Other code writes the fields; for example,
 * RankedController.Play sets the gameplay type and game mode.
 */
using System.Collections.Generic;
using MatchLogic;

/// <summary>
/// State of the match this client is in.
/// </summary>
public static class NetworkMatchController
{
    public class PlayerInfo
    {
        public string playerName;
        public string playerId;
        public bool isMyTurn;
    }

    public class MatchInfo
    {
        public string matchID;
        public string gameID;
        public int currentOperationId;
        public List<PlayerInfo> players = new List<PlayerInfo>();
        /// <summary>
        /// Player 1 is at index 0 and the other player at index 1; an empty list gives null.
        /// </summary>
        public PlayerInfo myPlayerInfo { get { return players.Count == 0 ? null : players[NetworkMatchController.isPlayer1 ? 0 : 1]; } }
    }

    public static MatchInfo currentMatch;
    public static bool isPlayer1;
    public static GameplayType gameplayType;
    public static GameMode gameMode;
    public static string lobbyCode;

    public static MatchInfo currentMatchInfo { get { return currentMatch; } }
}
