/*
 * Builds the match-end payload from the current network match, all at construction, so it captures
 * the state at the moment it is created. The local player takes slot 0 when isPlayer1 is true and
 * slot 1 otherwise; the opponent takes the other. Names pass through
 * RemoveRedundantGuidFromPlayerName before being stored, and the winner field reuses those cleaned
 * names.
 */
using LANNOLIX.Telemetry;

public class MatchEndEvent : TelemetryEvent
{
    #region Public Methods

    public MatchEndEvent(bool didIwin)
    {
        int myPlayerIndex = NetworkMatchController.isPlayer1 ? 0 : 1;
        // 1 - index maps 0 to 1 and 1 to 0, so this relies on a match with exactly two players.
        int opponentIndex = 1 - myPlayerIndex;

        var myName = TelemetryManager.RemoveRedundantGuidFromPlayerName(
            NetworkMatchController.currentMatch.players[myPlayerIndex].playerName);
        var opponentName = TelemetryManager.RemoveRedundantGuidFromPlayerName(
            NetworkMatchController.currentMatch.players[opponentIndex].playerName);

        Data["player_name"] = myName;
        Data["opponent_name"] = opponentName;
        Data["player_id"] = NetworkMatchController.currentMatch.players[myPlayerIndex].playerId;
        Data["opponent_id"] = NetworkMatchController.currentMatch.players[opponentIndex].playerId;
        Data["match_id"] = NetworkMatchController.currentMatch.matchID;
        Data["gameplay_type"] = NetworkMatchController.gameplayType;
        // Kiosk games report their lobby code as the mode; every other gameplay type reports the
        // gameMode enum name.
        Data["game_mode"] = NetworkMatchController.gameplayType == MatchLogic.GameplayType.KIOSK
                                ? NetworkMatchController.lobbyCode
                                : NetworkMatchController.gameMode.ToString();
        Data["winner"] = didIwin ? myName : opponentName;

        object deckNameObj;
        // The deck name has to have been cached earlier under "deck_name" in the wrapper's data
        // cache; if not, the fixed text "no_deck_name_cached" is sent.
        Data["deck_name"] = ManagerSingleton<TelemetryManagerWrapper>.instance.DataCache.TryGetValue("deck_name", out deckNameObj)
                ? deckNameObj
                : "no_deck_name_cached";
    }

    #endregion

    #region Properties

    public override string Name { get { return "match-end"; } }

    #endregion
}
