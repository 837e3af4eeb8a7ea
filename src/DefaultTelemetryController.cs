/*
 * Adapts a TelemetryManager to the ITelemetryController interface: every property reads from or
 * writes to the manager given at construction, and both calls forward to it.
 */
using System;
using System.Collections.Generic;
using LANNOLIX.Telemetry;

public class DefaultTelemetryController : ITelemetryController
{
    private TelemetryManager _manager;

    public DefaultTelemetryController(TelemetryManager manager)
    {
        _manager = manager;
    }

    public Guid sessionId { get { return _manager.sessionId; } }

    public IDictionary<string, object> DataCache { get { return _manager.DataCache; } }

    public Verbosity EventVerbosityBar
    {
        get { return _manager.EventVerbosityBar; }
        set { _manager.EventVerbosityBar = value; }
    }
    public Verbosity LoggingVerbosityBar
    {
        get { return _manager.LoggingVerbosityBar; }
        set { _manager.LoggingVerbosityBar = value; }
    }

    public void Send(TelemetryEvent telemetryEvent)
    {
        // The null-conditional makes Send and AddToQueue do nothing when built with a null
        // manager, but the properties above would then throw.
        _manager?.Send(telemetryEvent);
    }

    public void AddToQueue(IQueuedTelemetryEvent queuedEvent)
    {
        _manager?.AddToQueue(queuedEvent);
    }
}
