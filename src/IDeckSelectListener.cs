using SharedSDKUtils;

/// <summary>
/// Interface for objects to receive calls when DeckSelectors are clicked on/favorite status of a deck is toggled.
/// </summary>
public interface IDeckSelectListener
{
    // Called when a given deck is selected.
    // selection - The DeckInfo for the deck selected by the user.
    // deckSelectEntry - The reference to the DeckSelectEntry object itself.
    void DeckSelected(DeckInfo selection, DeckSelectEntry deckSelectEntry);

    // Called when a given deck's settings button is selected.
    // selection - The DeckInfo for the deck that has the settings.
    void SettingsSelected(DeckInfo selection);

    // Called when a given deck's favorite status has been modified.
    // modifiedDeck - The deck data for the deck modified
    // isFavorite - Indicates whether the deck is now a favorite or not
    void FavoriteStatusModified(DeckInfo modifiedDeck, bool isFavorite);
}
