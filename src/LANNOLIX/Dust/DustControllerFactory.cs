/*
 * Picks the dust controller for a manager mode: Default, Kiosk and Mock each get their own class,
 * and any other mode throws ArgumentException.
 */
using System;
using _Rainier.Scripts.Managers.Server;

namespace LANNOLIX.Dust
{
    public static class DustControllerFactory
    {
        public static IDustController CreateForMode(ManagerMode.Option mode)
        {
            switch (mode)
            {
                case ManagerMode.Option.Default:
                    return new DefaultDustController();
                case ManagerMode.Option.Kiosk:
                    return new KioskDustController();
                case ManagerMode.Option.Mock:
                    return new MockDustController();
                default:
                    throw new ArgumentException($"No interface implemented for ManagerMode {mode}");
            }
        }

        /// <summary>
        /// Looks up the manager's mode first, then makes the same choice as CreateForMode.
        /// </summary>
        public static IDustController Create(DustManager manager)
        {
            return CreateForMode(ManagerMode.GetModeForManager(manager));
        }
    }
}
