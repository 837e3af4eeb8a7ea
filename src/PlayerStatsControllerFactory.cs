/*
 * Chooses the stats controller for a manager mode: Create looks up the manager's mode through
 * ManagerMode and hands it to CreateForMode, which builds a new controller on each call.
 */
using System;

/// <summary>
/// Creates the player stats controller matching a manager mode
/// </summary>
public static class PlayerStatsControllerFactory
{
    public static IPlayerStatsController CreateForMode(ManagerMode.Option mode)
    {
        switch (mode)
        {
            case ManagerMode.Option.Default:
                return new DefaultPlayerStatsController();
            case ManagerMode.Option.Kiosk:
                return new KioskPlayerStatsController();
            case ManagerMode.Option.Mock:
                return new MockPlayerStatsController();
            default:
                // Any mode without a case here throws, so a new ManagerMode option needs its own
                // branch.
                throw new ArgumentException($"No interface implemented for ManagerMode {mode}");
        }
    }

    public static IPlayerStatsController Create(PlayerStatsManager manager)
    {
        return CreateForMode(ManagerMode.GetModeForManager(manager));
    }
}
