/*
 * Every public deck call forwards to a validation controller made by a factory in Awake. The
 * manager itself holds only CurrentFormat and runs the controller's Initialize inside its own.
 * CurrentFormat starts as the standard format's name in lower case. Dependencies places the
 * config, debug, card database and network managers ahead of this one in GameManager's start
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CardDatabase.DataAccess;
using LANNOLIX.DeckValidation;
using MatchLogic;
using SharedSDKUtils;
using SharedSDKUtils.DeckValidation;

/// <summary>
/// Deck rules per format, through the deck validation controller of the manager's mode.
/// </summary>
public class DeckValidationManager : ManagerSingleton<DeckValidationManager>
{
    private IDeckValidationController _deckValidationController;

    /// <summary>
    /// Example: DeckFormat.Standard becomes "standard".
    /// </summary>
    public string CurrentFormat { get; set; } = DeckFormat.Standard.ToString().ToLower();

    public override List<Type> Dependencies => new List<Type> { typeof(ConfigManager), typeof(DebugManager), typeof(CardDatabaseManager), typeof(NetworkManager) };

    /// <summary>
    /// The controller exists from Awake, so a deck checked before the rules load is simply not valid yet.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        _deckValidationController = DeckValidationControllerFactory.Create(this);
    }

    protected override IEnumerator Initialize()
    {
        if (DebugManager.instance)
        {
            // The mode dropdown is added only when a debug manager instance exists.
            DebugManager.instance.AddManagerModeDebugDropdown(this);
        }
        // This manager's Initialize finishes only after the controller's Initialize does.
        yield return _deckValidationController.Initialize();
    }

    public bool TryGetActiveDeck(GameMode gameMode, out DeckInfo activeDeck) => _deckValidationController.TryGetActiveDeck(gameMode, out activeDeck);

    public void SetActiveDeck(GameMode gameMode, string deckID, Action<bool> onComplete) => _deckValidationController.SetActiveDeck(gameMode, deckID, onComplete);

    public bool IsCardValidForFormat(string format, CardDataRow card) => _deckValidationController.IsCardValidForFormat(format, card);

    public bool ValidateDeck(DeckInfo deck, string format, out DeckValidationService.DeckValidPackage errors) => _deckValidationController.ValidateDeck(deck, format, out errors);

    public bool ValidateDeckIgnoreUnowned(DeckInfo deck, string format) => _deckValidationController.ValidateDeckIgnoreUnowned(deck, format);

    public int GetDeckSizeForFormat(string format) => _deckValidationController.GetDeckSizeForFormat(format);

    public int GetMaxNamedCardCount(string format) => _deckValidationController.GetMaxNamedCardCount(format);
}
