/*
 * Declares the card inventory contract: an async collection update that reports failures through a
 * callback and returns a success flag, a front-end refresh driven by an owned-quantity updater,
 * and debug hooks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.PlayerInventory
{
    public interface ICardInventoryController
    {
        Task<bool> UpdateCardCollectionAsync(Action<ErrorResponse> onError);
        void UpdateFrontEndForCardInventoryChange(ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater);

        void AddDebugCommands(
            DebugLayover debugLayover,
            ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater,
            List<string> cardDbConfigs,
            Action<ErrorResponse> onError);

        void Debug_ResetCollection(ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater);
    }
}
