/*
 * Starts ranked matchmaking. Play writes the ranked gameplay type and the hub's game mode into
 * NetworkMatchController and flags the search as running.
 */
using MatchLogic;
using UnityEngine;

/// <summary>
/// The ranked play screen.
/// </summary>
public class RankedController : MonoBehaviour
{
    public bool searchingForMatch { get; private set; }

    public void Play()
    {
        NetworkMatchController.gameplayType = GameplayType.RANKED;
        NetworkMatchController.gameMode = HUBGameModeController.gameMode;
        searchingForMatch = true;
    }
}
