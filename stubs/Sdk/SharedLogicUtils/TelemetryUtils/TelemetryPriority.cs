// Stands in for the maker's shared logic library: priority levels of telemetry events.
namespace SharedLogicUtils.TelemetryUtils
{
    public enum TelemetryPriority { Low }
}
