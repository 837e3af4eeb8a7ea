/*
 * A basic analytics event with a mutable attribute map. GetSESEvent builds an SES-type event
 * tagged with a name and the current CARRIER_NAME.
 */
using System.Collections.Generic;

namespace LANNOLIX.NewRelic
{
    public class InsightsEvent : IInsightsEvent
    {
        /// <summary>
        /// Refreshed by NewRelicManager from the native API.
        /// </summary>
        public static string CARRIER_NAME;

        public string eventType { get; }
        public IDictionary<string, object> attributes { get; } = new Dictionary<string, object>();

        public InsightsEvent(string eventType)
        {
            this.eventType = eventType;
        }

        public static InsightsEvent GetSESEvent(string name)
        {
            var evt = new InsightsEvent("SES");
            evt.attributes["name"] = name;
            // The static is read when the event is built, so a later refresh does not change
            // events already created.
            evt.attributes["carrierName"] = CARRIER_NAME;
            return evt;
        }
    }
}
