/*
 * Mock-mode card controller in which each of the four members throws NotImplementedException. Any
 * card inventory call made while in Mock mode therefore fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.PlayerInventory
{
    public class MockCardInventoryController : ICardInventoryController
    {
        public async Task<bool> UpdateCardCollectionAsync(Action<ErrorResponse> onError)
        {
            // Because this method is async, the exception is stored in the returned task. It
            // surfaces when the task is awaited, not at the call itself.
            throw new NotImplementedException();
        }

        public void UpdateFrontEndForCardInventoryChange(ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater)
        {
            throw new NotImplementedException();
        }

        public void AddDebugCommands(DebugLayover debugLayover, ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater, List<string> cardDbConfigs, Action<ErrorResponse> onError)
        {
            throw new NotImplementedException();
        }

        public void Debug_ResetCollection(ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater)
        {
            throw new NotImplementedException();
        }
    }
}
