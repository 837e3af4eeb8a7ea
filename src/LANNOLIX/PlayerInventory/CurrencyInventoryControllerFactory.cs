/*
 * Chooses the currency inventory controller for a manager mode and returns a fresh instance on
 * every call. Create first resolves the mode from the given inventory manager, then delegates to
 * CreateForMode.
 */
using System;
using SharedLogicUtils.DataTypes;

namespace LANNOLIX.PlayerInventory
{
    public static class CurrencyInventoryControllerFactory
    {
        public static ICurrencyInventoryController CreateForMode(ManagerMode.Option mode)
        {
            switch (mode)
            {
                case ManagerMode.Option.Default:
                    return new DefaultCurrencyInventoryController();
                case ManagerMode.Option.Kiosk:
                    return new KioskCurrencyInventoryController();
                case ManagerMode.Option.Mock:
                    return new MockCurrencyInventoryController();
                // Mode values with no case throw ArgumentException carrying the mode in the
                // message, so callers never get null back.
                default:
                    throw new ArgumentException(
                        string.Format("No interface implemented for ManagerMode {0}", mode));
            }
        }

        public static ICurrencyInventoryController Create(PlayerInventoryManager manager)
        {
            return CreateForMode(ManagerMode.GetModeForManager(manager));
        }
    }
}
