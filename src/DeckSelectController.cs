using System;
using MatchLogic;
using SharedSDKUtils;
using UnityEngine;

// The play screen's deck picker.
public class DeckSelectController : MonoBehaviour
{
    // Selects the active deck of the mode and hands it on; nothing happens without one.
    public void SetFirstActiveDeck(GameMode gameMode, Action<DeckInfo> onDeckSelected)
    {
        if (ManagerSingleton<DeckValidationManager>.instance.TryGetActiveDeck(gameMode, out DeckInfo deck))
            onDeckSelected?.Invoke(deck);
    }
}
