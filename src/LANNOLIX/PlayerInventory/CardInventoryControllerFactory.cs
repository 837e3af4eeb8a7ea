/*
 * Builds a new card inventory controller for a manager mode. Create reads the mode of the given
 * inventory manager and passes it to CreateForMode, so each call returns a separate instance.
 */
using System;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.PlayerInventory
{
    public static class CardInventoryControllerFactory
    {
        public static ICardInventoryController CreateForMode(ManagerMode.Option mode)
        {
            switch (mode)
            {
                case ManagerMode.Option.Default:
                    return new DefaultCardInventoryController();
                case ManagerMode.Option.Kiosk:
                    return new KioskCardInventoryController();
                case ManagerMode.Option.Mock:
                    return new MockCardInventoryController();
                // Any mode other than Default, Kiosk or Mock throws ArgumentException naming that
                // value, so a new mode also needs a case here.
                default:
                    throw new ArgumentException(
                        string.Format("No interface implemented for ManagerMode {0}", mode));
            }
        }

        public static ICardInventoryController Create(PlayerInventoryManager manager)
        {
            return CreateForMode(ManagerMode.GetModeForManager(manager));
        }
    }
}
