/*
 * Outfit controller whose every member throws NotImplementedException. No outfit data is kept, and
 * onError is never invoked.
 */
using System;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.PlayerInventory
{
    public class MockOutfitInventoryController : IOutfitInventoryController
    {
        /// <summary>
        /// As an async method, this hands the exception back inside the returned Task, so it
        /// surfaces only on await.
        /// </summary>
        public async Task<bool> SaveOutfitsToServiceAsync(bool force, Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }

        public void UpdateOutfitInInventory(Outfit outfit, Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }

        public void AddDebugCommands(DebugLayover debugLayover, Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }

        public void Debug_DeleteAllOutfits(Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }
    }
}
