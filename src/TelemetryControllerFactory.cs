/*
 * Chooses the telemetry controller for a manager mode. Default wraps the given TelemetryManager;
 * Kiosk and Mock ignore it and return no-op controllers; any other value throws ArgumentException.
 * Create first resolves the wrapper's mode through ManagerMode.GetModeForManager.
 */
using System;
using LANNOLIX.Telemetry;

public static class TelemetryControllerFactory
{
    public static ITelemetryController CreateForMode(ManagerMode.Option mode, TelemetryManager manager)
    {
        switch (mode)
        {
            case ManagerMode.Option.Default:
                return new DefaultTelemetryController(manager);

            case ManagerMode.Option.Kiosk:
                return new KioskTelemetryController();

            case ManagerMode.Option.Mock:
                return new MockTelemetryController();

            default:
                throw new ArgumentException(string.Format("No interface implemented for ManagerMode {0}", mode));
        }
    }

    public static ITelemetryController Create(TelemetryManagerWrapper managerWrapper, TelemetryManager manager)
    {
        return CreateForMode(ManagerMode.GetModeForManager(managerWrapper), manager);
    }
}
