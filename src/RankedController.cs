using MatchLogic;
using UnityEngine;

// The ranked play screen.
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
