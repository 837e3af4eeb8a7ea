/*
 * Keeps the game mode in statics; BackupGameTypeMode snapshots the current value into the
 * read-only backup.
 */
using MatchLogic;
using UnityEngine;

public class HUBGameModeController : MonoBehaviour
{
    public static GameMode gameMode;
    public static GameMode backupGameMode { get; private set; }
    public static bool IsChallengeDeckSelection;

    public static void BackupGameTypeMode()
    {
        backupGameMode = gameMode;
    }
}
