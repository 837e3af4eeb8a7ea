/*
 * A queued event polled each frame to decide firing and removal.
 */
namespace LANNOLIX.Telemetry
{
    public interface IQueuedTelemetryEvent
    {
        bool ShouldIFireNow();
        bool ShouldIStayInQueueAfterFiring();
        TelemetryEvent GetCachableVersion();
    }
}
