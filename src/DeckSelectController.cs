using System;
using MatchLogic;
using SharedSDKUtils;
using UnityEngine;

/// <summary>
/// The play screen's deck picker.
/// </summary>
public class DeckSelectController : MonoBehaviour
{
    /// <summary>
    /// Selects the active deck of the mode and hands it on; nothing happens without one.
    /// </summary>
    public void SetFirstActiveDeck(GameMode gameMode, Action<DeckInfo> onDeckSelected)
    {
        if (ManagerSingleton<DeckValidationManager>.instance.TryGetActiveDeck(gameMode, out DeckInfo deck))
            onDeckSelected?.Invoke(deck);
    }
}
