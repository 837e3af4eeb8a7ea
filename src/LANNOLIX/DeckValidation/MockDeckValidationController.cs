/*
 * Throws NotSupportedException from every member, so any code path that reaches this controller
 * fails at its first call. It holds no state and performs no validation, config, inventory or
 * player access, which means nothing can succeed here by accident. A caller that gets this
 * instance must never call any member of it, including ClearCache, OnUpdateConfig and Initialize.
 */
using System.Collections;
using MatchLogic;
using System;
using System.Collections.Generic;
using CardDatabase.DataAccess;
using RainierClientSDK.Inventory.DataTypes;
using SharedSDKUtils;
using SharedSDKUtils.DeckValidation;
using LANNOLIX.Localization;
using DeckValidationService = SharedSDKUtils.DeckValidation.DeckValidationService;

namespace LANNOLIX.DeckValidation
{
    public class MockDeckValidationController: IDeckValidationController
    {
        /// <summary>
        /// There is no yield, so this is an ordinary method rather than an iterator. The exception
        /// is thrown as soon as Initialize is called, before any enumerator is returned or
        /// advanced.
        /// </summary>
        public IEnumerator Initialize()
        {
            throw new NotSupportedException();
        }

        public bool TryGetActiveDeck(MatchLogic.GameMode gameMode, out DeckInfo activeDeck)
        {
            throw new NotSupportedException();
        }

        public void SetActiveDeck(MatchLogic.GameMode gameMode, string deckID, Action<bool> onComplete)
        {
            throw new NotSupportedException();
        }

        public bool IsCardValidForFormat(string format, CardDataRow card)
        {
            throw new NotSupportedException();
        }

        public string GetFormatValidityQuery(string format)
        {
            throw new NotSupportedException();
        }

        public bool ValidateDeck(DeckInfo deck, string format, out DeckValidationService.DeckValidPackage errors)
        {
            // Because the method throws, the errors out parameter is never assigned and no result
            // reaches the caller.
            throw new NotSupportedException();
        }

        public bool ValidateDeckIgnoreUnowned(DeckInfo deck, string format)
        {
            throw new NotSupportedException();
        }

        public int GetDeckSizeForFormat(string format)
        {
            throw new NotSupportedException();
        }

        public int GetMaxNamedCardCount(string format)
        {
            throw new NotSupportedException();
        }

        public void ClearCache()
        {
            throw new NotSupportedException();
        }

        public void OnUpdateConfig()
        {
            throw new NotSupportedException();
        }
    }
}
