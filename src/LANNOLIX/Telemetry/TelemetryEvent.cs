using System.Collections.Generic;

namespace LANNOLIX.Telemetry
{
    public abstract class TelemetryEvent
    {
        public abstract string Name { get; }
        public IDictionary<string, object> Data { get; } = new Dictionary<string, object>();
        public Verbosity EventPriorityLevel { get; protected set; } = Verbosity.Default;

        /// <summary>
        /// Queued events whose Data keeps changing override this to send a snapshot.
        /// </summary>
        public virtual TelemetryEvent GetCachableVersion()
        {
            return this;
        }
    }
}
