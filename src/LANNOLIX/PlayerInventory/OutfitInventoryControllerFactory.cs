/*
 * Chooses the outfit controller for a manager mode: Default, Kiosk and Mock map to their own
 * classes, and any other value throws ArgumentException. Create asks ManagerMode for the mode of
 * the given PlayerInventoryManager and passes it to CreateForMode, returning a new instance on
 * each call.
 */
using System;

namespace LANNOLIX.PlayerInventory
{
    public static class OutfitInventoryControllerFactory
    {
        public static IOutfitInventoryController CreateForMode(ManagerMode.Option mode)
        {
            switch (mode)
            {
                case ManagerMode.Option.Default:
                    return new DefaultOutfitInventoryController();
                case ManagerMode.Option.Kiosk:
                    return new KioskOutfitInventoryController();
                case ManagerMode.Option.Mock:
                    return new MockOutfitInventoryController();
                default:
                    throw new ArgumentException($"No interface implemented for ManagerMode {mode}");
            }
        }

        public static IOutfitInventoryController Create(global::PlayerInventoryManager manager)
        {
            return CreateForMode(ManagerMode.GetModeForManager(manager));
        }
    }
}
