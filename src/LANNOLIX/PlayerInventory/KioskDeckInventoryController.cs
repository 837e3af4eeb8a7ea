using System;
using System.Threading.Tasks;
using RainierClientSDK.Inventory;
using SharedLogicUtils;
using SharedLogicUtils.DataTypes;
using SharedSDKUtils;

namespace LANNOLIX.PlayerInventory
{
    /// <summary>
    /// Kiosk decks are not saved to disk, and are not sent off to the Deck API.
    /// </summary>
    public class KioskDeckInventoryController : IDeckInventoryController
    {
        public void SaveDecksToDisk(bool force, Action<ErrorResponse> onError)
        {
            // No saving to disk on kiosk.
        }

        /// <summary>
        /// The method is async but never awaits, so the task is already complete with true when
        /// returned, and callers treat the kiosk save as a success.
        /// </summary>
        public async Task<bool> SaveDecksToServiceAsync(bool force, Action<ErrorResponse> onError)
        {
            // No saving to service on kiosk.
            return true;
        }

        /// <summary>
        /// SaveDeck, UpdateDeckInInventory and DeleteDeckInInventory do nothing and never call
        /// onError, so deck edits on kiosk do not persist.
        /// </summary>
        public void SaveDeck(DeckInfo newDeck, Action<ErrorResponse> onError)
        {
        }

        public void UpdateDeckInInventory(DeckInfo deck, Action<ErrorResponse> onError)
        {
        }

        public void DeleteDeckInInventory(DeckInfo deck, Action<ErrorResponse> onError)
        {
        }

        public void AddDebugCommands(DebugLayover debugLayover, Action<ErrorResponse> onError)
        {
            // Nope!
        }

        public void Debug_ClearDecks(Action<ErrorResponse> onError)
        {
            // Nope!
        }
    }
}
