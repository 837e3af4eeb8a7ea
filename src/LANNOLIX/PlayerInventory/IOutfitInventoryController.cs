/*
 * Declares outfit inventory operations: updating one outfit, asynchronously saving outfits to a
 * service with a force flag and success result, and debug deletion.
 */
using System;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.PlayerInventory
{
    public interface IOutfitInventoryController
    {
        Task<bool> SaveOutfitsToServiceAsync(bool force, Action<ErrorResponse> onError);

        void UpdateOutfitInInventory(Outfit outfit, Action<ErrorResponse> onError);

        void AddDebugCommands(DebugLayover debugLayover, Action<ErrorResponse> onError);

        void Debug_DeleteAllOutfits(Action<ErrorResponse> onError);
    }
}
