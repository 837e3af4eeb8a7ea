/*
 * Maps a manager mode to its deck validation controller implementation; Create first looks up the
 * mode assigned to the given manager.
 */
using System;

namespace LANNOLIX.DeckValidation
{
    public static class DeckValidationControllerFactory
    {
        public static IDeckValidationController CreateForMode(ManagerMode.Option mode)
        {
            switch (mode)
            {
                case ManagerMode.Option.Default:
                    return new DefaultDeckValidationController();
                case ManagerMode.Option.Kiosk:
                    return new KioskDeckValidationController();
                case ManagerMode.Option.Mock:
                    return new MockDeckValidationController();
                // Any mode without a case here throws ArgumentException; null is never returned.
                default:
                    throw new ArgumentException($"No interface implemented for ManagerMode {mode}");
            }
        }

        public static IDeckValidationController Create(DeckValidationManager manager)
        {
            return CreateForMode(ManagerMode.GetModeForManager(manager));
        }
    }
}
