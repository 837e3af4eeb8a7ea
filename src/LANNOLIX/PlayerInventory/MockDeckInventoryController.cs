/*
 * Deck controller whose every member throws NotImplementedException. The synchronous members throw
 * at the call itself, and no deck is stored anywhere.
 */
using System;
using System.Threading.Tasks;
using RainierClientSDK.Inventory;
using SharedLogicUtils;
using SharedLogicUtils.DataTypes;
using SharedSDKUtils;

namespace LANNOLIX.PlayerInventory
{
    public class MockDeckInventoryController : IDeckInventoryController
    {
        /// <summary>
        /// The force flag and callback are never used: onError is not invoked for this failure, and
        /// the exception goes straight to the caller.
        /// </summary>
        public void SaveDecksToDisk(bool force, Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Because the method is async, the exception is stored in the returned Task. It surfaces
        /// only when that Task is awaited or its result is read, not at the call.
        /// </summary>
        public async Task<bool> SaveDecksToServiceAsync(bool force, Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }

        public void SaveDeck(DeckInfo newDeck, Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }

        public void UpdateDeckInInventory(DeckInfo deck, Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }

        public void DeleteDeckInInventory(DeckInfo deck, Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }

        public void AddDebugCommands(DebugLayover debugLayover, Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }

        public void Debug_ClearDecks(Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }
    }
}
