using System;
using System.Collections;
using System.Collections.Generic;
using SharedSDKUtils;

/// <summary>
/// Debug options given on the command line: a custom deck, forced matchmaking and a saved board state to start.
/// </summary>
public class CommandLineOptionsProvider : ManagerSingleton<CommandLineOptionsProvider>
{
    public DeckInfo CustomDeck { get; private set; }

    public bool ForceMatchmaking { get; private set; }

    public bool StartSavedState { get; private set; }

    /// <summary>
    /// The inventory adds the custom deck at its init, replacing the valid standard decks of its name, so the deck rules load first.
    /// </summary>
    public override List<Type> Dependencies => new List<Type> { typeof(DeckValidationManager) };

    protected override IEnumerator Initialize()
    {
        ReadOptions(Environment.GetCommandLineArgs());
        yield break;
    }

    /// <summary>
    /// -customDeck &lt;comma list of card ids&gt; [-customDeckName &lt;name&gt;] [-forceMatchmaking] [-startSavedState]
    /// </summary>
    public void ReadOptions(string[] args)
    {
        string deckName = "Custom Deck";
        string deckCards = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "-customDeck" when i + 1 < args.Length:
                    deckCards = args[++i];
                    break;
                case "-customDeckName" when i + 1 < args.Length:
                    deckName = args[++i];
                    break;
                case "-forceMatchmaking":
                    ForceMatchmaking = true;
                    break;
                case "-startSavedState":
                    StartSavedState = true;
                    break;
            }
        }
        if (deckCards != null && DeckInfo.TryImportDeckEditorCardsString(deckCards, out DeckInfo deck))
        {
            deck.deckName = deckName;
            CustomDeck = deck;
        }
    }

    public void FindMatchComplete()
    {
        ForceMatchmaking = false;
    }

    public void StartSavedStateComplete()
    {
        StartSavedState = false;
    }
}
