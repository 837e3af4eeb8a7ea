/*
 * Answers every deck-validation query with fixed values and touches no config, inventory or player
 * service. It accepts every card and deck, reports an empty deck as active, and gives 60 as the
 * deck size and 4 as the named-card limit for any format. Its Initialize, setting and cache
 * methods do nothing.
 */
using System.Collections;
using MatchLogic;
using System;
using System.Collections.Generic;
using CardDatabase.DataAccess;
using SharedLogicUtils.source.Logging.Implementations;
using SharedLogicUtils.source.Logging;
using SharedSDKUtils;
using SharedSDKUtils.DeckValidation;

namespace LANNOLIX.DeckValidation
{
    public class KioskDeckValidationController: IDeckValidationController
    {
        public IEnumerator Initialize()
        {
            yield break;
        }

        public bool TryGetActiveDeck(MatchLogic.GameMode gameMode, out DeckInfo activeDeck)
        {
            // A new, empty DeckInfo, so callers always get true with a non-null deck.
            activeDeck = new DeckInfo();
            return true;
        }

        /// <summary>
        /// onComplete is never invoked, so a caller waiting on it gets no answer.
        /// </summary>
        public void SetActiveDeck(MatchLogic.GameMode gameMode, string deckID, Action<bool> onComplete)
        {
        }

        public bool IsCardValidForFormat(string format, CardDataRow card)
        {
            return true;
        }

        /// <summary>
        /// Returns an empty string, where the default controller returns null for an unknown
        /// format.
        /// </summary>
        public string GetFormatValidityQuery(string format)
        {
            return "";
        }

        public bool ValidateDeck(DeckInfo deck, string format, out DeckValidationService.DeckValidPackage errors)
        {
            errors = new DeckValidationService.DeckValidPackage
            {
                entries = Array.Empty<DeckValidationService.DeckErrorEntry>()
            };
            return true;
        }

        public bool ValidateDeckIgnoreUnowned(DeckInfo deck, string format)
        {
            return true;
        }

        public int GetDeckSizeForFormat(string format)
        {
            return 60;
        }

        public int GetMaxNamedCardCount(string format)
        {
            return 4;
        }

        public void ClearCache()
        {
        }

        public void OnUpdateConfig()
        {
        }
    }
}
