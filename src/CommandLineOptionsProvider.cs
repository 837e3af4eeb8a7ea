using System;
using System.Collections;
using SharedSDKUtils;

// Debug options given on the command line: a custom deck, forced matchmaking and a saved board state to start.
public class CommandLineOptionsProvider : ManagerSingleton<CommandLineOptionsProvider>
{
    public DeckInfo CustomDeck { get; private set; }

    public bool ForceMatchmaking { get; private set; }

    public bool StartSavedState { get; private set; }

    protected override IEnumerator Initialize()
    {
        ReadOptions(Environment.GetCommandLineArgs());
        yield break;
    }

    // -customDeck <comma list of card ids> [-customDeckName <name>] [-forceMatchmaking] [-startSavedState]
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
