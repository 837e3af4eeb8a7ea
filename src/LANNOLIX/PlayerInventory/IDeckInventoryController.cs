/*
 * Declares deck inventory operations: saving, updating and deleting single decks, and persisting
 * the whole set either to disk or asynchronously to a service, each reporting failures through an
 * error callback.
 */
using System;
using System.Threading.Tasks;
using SharedSDKUtils;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.PlayerInventory
{
    public interface IDeckInventoryController
    {
        void SaveDecksToDisk(bool force, Action<ErrorResponse> onError);

        Task<bool> SaveDecksToServiceAsync(bool force, Action<ErrorResponse> onError);

        void SaveDeck(DeckInfo newDeck, Action<ErrorResponse> onError);

        void UpdateDeckInInventory(DeckInfo deck, Action<ErrorResponse> onError);

        void DeleteDeckInInventory(DeckInfo deck, Action<ErrorResponse> onError);

        void AddDebugCommands(DebugLayover debugLayover, Action<ErrorResponse> onError);

        void Debug_ClearDecks(Action<ErrorResponse> onError);
    }
}
