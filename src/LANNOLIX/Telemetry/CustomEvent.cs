/*
 * A telemetry event with a caller-chosen name and priority. Each entry of data is copied into
 * Data, replacing any value already held under the same key.
 */
using System.Collections.Generic;

namespace LANNOLIX.Telemetry
{
    public class CustomEvent : TelemetryEvent
    {
        private readonly string name;

        public CustomEvent(string name, IDictionary<string, object> data, Verbosity priority = Verbosity.Default)
        {
            this.name = name;
            foreach (var pair in data)
            {
                Data[pair.Key] = pair.Value;
            }
            EventPriorityLevel = priority;
        }

        public override string Name { get { return name; } }
    }
}
