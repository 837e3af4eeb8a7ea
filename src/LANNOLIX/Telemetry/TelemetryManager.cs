/*
 * Filters telemetry events by a verbosity bar and fans each one out to every endpoint, logging
 * failures instead of throwing. Queued events are polled on each Update; each one that fires is
 * sent as its cachable version and removed unless it asks to stay. A nested logger prints only
 * messages at or below the logging bar.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace LANNOLIX.Telemetry
{
    public class TelemetryManager
    {
        public class Logger
        {
            private readonly TelemetryManager owner;

            public Logger(TelemetryManager owner)
            {
                this.owner = owner;
            }

            public void Log(Verbosity level, string message)
            {
                if (level <= owner.LoggingVerbosityBar)
                {
                    Debug.Log("[Telemetry] " + message);
                }
            }
        }

        /// <summary>
        /// Matches an optional _, # or - followed by a 32-hex-digit GUID, hyphens optional, at the
        /// end of the name; "Ann_0123456789abcdef0123456789abcdef" becomes "Ann".
        /// </summary>
        private static readonly Regex PlayerNameGuid = new Regex(@"[_#-]?[0-9a-fA-F]{8}-?[0-9a-fA-F]{4}-?[0-9a-fA-F]{4}-?[0-9a-fA-F]{4}-?[0-9a-fA-F]{12}$");

        private readonly List<IEndpoint> endpoints;
        private readonly List<IQueuedTelemetryEvent> queue = new List<IQueuedTelemetryEvent>();
        private readonly Logger logger;

        public Guid sessionId { get; } = Guid.NewGuid();
        public IDictionary<string, object> DataCache { get; } = new Dictionary<string, object>();
        public Verbosity EventVerbosityBar { get; set; } = Verbosity.Default;
        public Verbosity LoggingVerbosityBar { get; set; } = Verbosity.Verbose;

        public TelemetryManager(params IEndpoint[] endpoints)
        {
            this.endpoints = new List<IEndpoint>(endpoints);
            logger = new Logger(this);
        }

        public void Send(TelemetryEvent telemetryEvent)
        {
            // Events whose priority is greater than the bar are dropped; with both at Default the
            // event is sent.
            if (telemetryEvent.EventPriorityLevel > EventVerbosityBar)
            {
                logger.Log(Verbosity.Verbose, telemetryEvent.Name + " is under the event verbosity bar, not sent");
                return;
            }
            logger.Log(Verbosity.Verbose, "Sending " + telemetryEvent.Name);
            foreach (var endpoint in endpoints)
            {
                // The send is not awaited. The continuation runs only on a faulted task, so
                // successes stay silent and one failing endpoint does not stop the others.
                endpoint.SendEvent(telemetryEvent.Name, telemetryEvent.Data).ContinueWith(
                    task => logger.Log(Verbosity.Default, telemetryEvent.Name + " failed: " + task.Exception.GetBaseException().Message),
                    System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        public void AddToQueue(IQueuedTelemetryEvent queuedEvent)
        {
            queue.Add(queuedEvent);
        }

        /// <summary>
        /// Called once per frame by the TelemetryComponent.
        /// </summary>
        public void Update()
        {
            // Iterating a copy lets the loop remove fired events from the live list without
            // breaking the enumeration.
            foreach (var queuedEvent in queue.ToArray())
            {
                if (!queuedEvent.ShouldIFireNow())
                {
                    continue;
                }
                Send(queuedEvent.GetCachableVersion());
                if (!queuedEvent.ShouldIStayInQueueAfterFiring())
                {
                    queue.Remove(queuedEvent);
                }
            }
        }

        public static string RemoveRedundantGuidFromPlayerName(string playerName)
        {
            return playerName == null ? null : PlayerNameGuid.Replace(playerName, "");
        }
    }
}
