/*
 * Maps a manager mode to its inbox controller. Default, Kiosk and Mock each have their own class,
 * and an unknown mode throws ArgumentException.
 */
using System;

namespace LANNOLIX.Inbox
{
    public static class InboxControllerFactory
    {
        public static IInboxController CreateForMode(ManagerMode.Option mode)
        {
            switch(mode)
            {
                case ManagerMode.Option.Default:
                    return new DefaultInboxController();
                case ManagerMode.Option.Kiosk:
                    return new KioskInboxController();
                case ManagerMode.Option.Mock:
                    return new MockInboxController();
                default:
                    throw new ArgumentException($"No interface implemented for ManagerMode {mode}");
            }
        }

        /// <summary>
        /// Derives the mode from the manager and then defers to CreateForMode.
        /// </summary>
        public static IInboxController Create(InboxManager manager)
        {
            return CreateForMode(ManagerMode.GetModeForManager(manager));
        }
    }
}
