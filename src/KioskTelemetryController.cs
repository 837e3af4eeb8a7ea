/*
 * Controller that ignores all telemetry: Send and AddToQueue do nothing, sessionId and DataCache
 * are never assigned so DataCache is null, and the verbosity bars only hold what is set.
 */
using System;
using System.Collections.Generic;
using LANNOLIX.Telemetry;

public class KioskTelemetryController : ITelemetryController
{
    public System.Guid sessionId { get; }

    public IDictionary<string, object> DataCache { get; }

    public Verbosity EventVerbosityBar { get; set; }
    public Verbosity LoggingVerbosityBar { get; set; }

    public void Send(TelemetryEvent telemetryEvent) { }
    public void AddToQueue(IQueuedTelemetryEvent queuedEvent) { }
}
