/*
 * Picks the item set database controller for a manager mode: Default, Kiosk and Mock each get
 * their own class, and any other mode throws ArgumentException. Create first resolves the mode
 * from the given manager, then passes it to CreateForMode, returning a new instance on each call.
 */
using System;

namespace LANNOLIX.ItemSetDatabase
{
    public static class ItemSetDatabaseControllerFactory
    {
        public static IItemSetDatabaseController CreateForMode(ManagerMode.Option mode)
        {
            switch (mode)
            {
                case ManagerMode.Option.Default:
                    return new DefaultItemSetDatabaseController();
                case ManagerMode.Option.Kiosk:
                    return new KioskItemSetDatabaseController();
                case ManagerMode.Option.Mock:
                    return new MockItemSetDatabaseController();
                default:
                    throw new ArgumentException($"No interface implemented for ManagerMode {mode}");
            }
        }

        public static IItemSetDatabaseController Create(ItemSetDatabaseManager manager)
        {
            return CreateForMode(ManagerMode.GetModeForManager(manager));
        }
    }
}
