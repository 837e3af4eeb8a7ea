/*
 * Outfit controller that does nothing: updates and debug calls are empty, and saving to the
 * service reports success without sending anything, so callers go on as if the save worked.
 */
using System;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.PlayerInventory
{
    public class KioskOutfitInventoryController : IOutfitInventoryController
    {
        public async Task<bool> SaveOutfitsToServiceAsync(bool force, Action<ErrorResponse> onError)
        {
            return true;
        }

        public void UpdateOutfitInInventory(Outfit outfit, Action<ErrorResponse> onError)
        {
        }

        public void AddDebugCommands(DebugLayover debugLayover, Action<ErrorResponse> onError)
        {
        }

        public void Debug_DeleteAllOutfits(Action<ErrorResponse> onError)
        {
        }
    }
}
