/*
 * Returns a new Default, Kiosk or Mock deck inventory controller for a manager mode. Create
 * derives that mode from the inventory manager before delegating.
 */
namespace LANNOLIX.PlayerInventory
{
    public static class DeckInventoryControllerFactory
    {
        public static IDeckInventoryController CreateForMode(ManagerMode.Option mode)
        {
            switch (mode)
            {
                case ManagerMode.Option.Default:
                    return new DefaultDeckInventoryController();
                case ManagerMode.Option.Kiosk:
                    return new KioskDeckInventoryController();
                case ManagerMode.Option.Mock:
                    return new MockDeckInventoryController();
                // An unhandled mode throws ArgumentException with the mode in its text instead of
                // returning null.
                default:
                    throw new System.ArgumentException($"No interface implemented for ManagerMode {mode}");
            }
        }

        public static IDeckInventoryController Create(PlayerInventoryManager manager)
        {
            return CreateForMode(ManagerMode.GetModeForManager(manager));
        }
    }
}
