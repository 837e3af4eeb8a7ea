/*
 * Picks the shop data controller for a manager mode. Create looks up the mode set for a
 * ShopDataManager, and CreateForMode maps Default, Kiosk and Mock to their controllers.
 */
using System;

public static class ShopDataControllerFactory
{
    public static IShopDataController CreateForMode(ManagerMode.Option mode)
    {
        switch(mode)
        {
            case ManagerMode.Option.Default:
                return new DefaultShopDataController();
            case ManagerMode.Option.Kiosk:
                return new KioskShopDataController();
            case ManagerMode.Option.Mock:
                return new MockShopDataController();
            default:
                // An unmapped mode throws rather than returning null.
                throw new ArgumentException($"No interface implemented for ManagerMode {mode}");
        }
    }

    public static IShopDataController Create(ShopDataManager manager)
    {
        return CreateForMode(ManagerMode.GetModeForManager<ShopDataManager>(manager));
    }
}
