/*
 * Kiosk-mode card controller in which every member is inert. UpdateCardCollectionAsync reports
 * success with true without contacting any service. The front-end, debug and reset calls leave all
 * state untouched, and the updater passed in is never called.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.PlayerInventory
{
    public class KioskCardInventoryController : ICardInventoryController
    {
        public async Task<bool> UpdateCardCollectionAsync(Action<ErrorResponse> onError)
        {
            return true;
        }

        public void UpdateFrontEndForCardInventoryChange(ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater)
        {
        }

        public void AddDebugCommands(DebugLayover debugLayover, ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater, List<string> cardDbConfigs, Action<ErrorResponse> onError)
        {
        }

        public void Debug_ResetCollection(ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater)
        {
        }
    }
}
