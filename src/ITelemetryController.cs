using System;
using System.Collections.Generic;
using LANNOLIX.Telemetry;

// This interface is shared within the app code base.
// Implementations of the interface differ between Unity and Wrapper. That is not shared here.
public interface ITelemetryController
{
  Guid sessionId { get; }
  IDictionary<string, object> DataCache { get; }
  Verbosity EventVerbosityBar { get; set; }
  Verbosity LoggingVerbosityBar { get; set; }
  void Send(TelemetryEvent telemetryEvent);
  /// <summary>
  /// Queued events are sent later; Send delivers right away.
  /// </summary>
  void AddToQueue(IQueuedTelemetryEvent queuedEvent);
}
