/*
 * Holds a map from card key to owned quantity for the default mode. The constructor seeds it from
 * the inventory service's cache, and UpdateCardCollectionAsync asks the service to refill it.
 * Front-end refreshes push the owned quantities into the card database, then update the shop
 * screen when the menu exists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RainierClientSDK.Inventory;
using SharedLogicUtils.DataTypes;
using UnityEngine;

namespace LANNOLIX.PlayerInventory
{
    public class DefaultCardInventoryController : ICardInventoryController
    {
        /// <summary>
        /// Handed to the service by ref in the constructor, so the service may swap in a different
        /// dictionary. Later updates use whatever instance this field then holds.
        /// </summary>
        private Dictionary<string, int> _ownedCards = new Dictionary<string, int>();
        Dictionary<string, int> boosterPackQuantity = new Dictionary<string, int>();

        public DefaultCardInventoryController()
        {
            InventoryService.GetCachedOwnedCards(ref _ownedCards);
        }

        public async Task<bool> UpdateCardCollectionAsync(Action<ErrorResponse> onError)
        {
            await InventoryService.GetOwnedCardsAsync(_ownedCards, onError);
            // Reports true whenever the awaited fetch returns without throwing. Errors delivered
            // through onError do not change this result.
            return true;
        }

        public void UpdateFrontEndForCardInventoryChange(ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater)
        {
            dbOwnedQuantityUpdater.UpdateCardDatabaseOwnedCards();

            // The shop screen refresh is skipped unless both the manager singleton and its main
            // menu controller evaluate true. The card database update above runs regardless.
            if (ManagerSingleton<RainierManager>.instance &&
                ManagerSingleton<RainierManager>.instance._mainMenuController)
            {
                ManagerSingleton<RainierManager>.instance._mainMenuController.shopScreenController
                    .UpdateCardCollection();
            }
        }

        public void AddDebugCommands(DebugLayover debugLayover, ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater, List<string> cardDbConfigs, Action<ErrorResponse> onError)
        {
        }

        public void Debug_ResetCollection(ICardDBOwnedQuantityUpdater dbOwnedQuantityUpdater)
        {
            dbOwnedQuantityUpdater.UpdateCardDatabaseOwnedCards();
        }
    }
}
