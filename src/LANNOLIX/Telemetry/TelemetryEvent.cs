using System.Collections.Generic;

namespace LANNOLIX.Telemetry
{
    public abstract class TelemetryEvent
    {
        public abstract string Name { get; }
        public IDictionary<string, object> Data { get; } = new Dictionary<string, object>();
        public Verbosity EventPriorityLevel { get; protected set; } = Verbosity.Default;

        // Queued events keep changing their Data; what is sent is a snapshot of it.
        public virtual TelemetryEvent GetCachableVersion()
        {
            return this;
        }
    }
}
