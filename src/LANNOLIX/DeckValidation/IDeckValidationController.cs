using System;
using System.Collections;
using CardDatabase.DataAccess;
using MatchLogic;
using SharedLogicUtils.DataTypes;
using SharedSDKUtils;
using SharedSDKUtils.DeckValidation;

namespace LANNOLIX.DeckValidation
{
  /// <summary>
  /// Call Initialize before anything else, since format lookups read from the dictionary it fills.
  /// </summary>
  public interface IDeckValidationController
  {
    //Request the list of DeckFormat objects from the server and store them in a local dictionary.
    IEnumerator Initialize();
    //Attempt to get a reference to the active deck info for a provided game mode. Returns false on failure.
    bool TryGetActiveDeck(GameMode gameMode, out DeckInfo activeDeck);
    //Select a given deck as active for its associated game modes on the server. Calls onComplete with true on success.
    void SetActiveDeck(GameMode gameMode, string deckID, Action<bool> onComplete);
    //Returns true if the supplied card is valid for the supplied format.
    bool IsCardValidForFormat(string format, CardDataRow card);
    //Returns a format's validity query.
    string GetFormatValidityQuery(string format);
    //Checks the provided deck to see if its content for the provided format is valid and complete, sets errors to an object containing the issues.
    bool ValidateDeck(DeckInfo deck, string format, out DeckValidationService.DeckValidPackage errors);
    //Checks the provided deck to see if its content is valid and complete using the deck's validity criteria but ignoring card ownership. Used for giving example decks in starter content.
    bool ValidateDeckIgnoreUnowned(DeckInfo deck, string format);
    //Get the deck size for a provided format.
    int GetDeckSizeForFormat(string format);
    //Get the maximum number of named cards of each separate type allowed for a provided format.
    int GetMaxNamedCardCount(string format);
    //Clear all deck validation query caches from memory.
    void ClearCache();
    //Perform required actions when dev or other config updates occur.
    void OnUpdateConfig();
  }
}
