/*
 * Holds the shape that JSON serialization emits for one event: a data map whose keys have passed
 * through the supplied scrubber, plus event_uuid and event_timestamp.
 */
using System;
using System.Collections.Generic;

public class TelemetryEventSerializationWrapper
{
    public delegate string PropertyScrubber(string propertyName);

    public IDictionary<string, object> data { get; set; }
    public Guid event_uuid { get; set; }
    public long event_timestamp { get; set; }
    
    public TelemetryEventSerializationWrapper(string eventName, IDictionary<string, object> eventData, Guid uuid, long timestampUtcMs, PropertyScrubber scrubber)
    {
        data = new Dictionary<string, object>();
        foreach (var pair in eventData)
        {
            // snake-case all property names
            data[scrubber(pair.Key)] = pair.Value;
        }
        // Written after the loop, so "name" always holds the event name, even if some data key
        // scrubbed to "name".
        data["name"] = eventName;
        event_uuid = uuid;
        event_timestamp = timestampUtcMs;
    }
}
