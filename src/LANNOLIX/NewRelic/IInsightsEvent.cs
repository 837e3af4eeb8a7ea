/*
 * An analytics event: its type name and the attribute map sent with it.
 */
using System.Collections.Generic;

namespace LANNOLIX.NewRelic
{
    public interface IInsightsEvent
    {
        string eventType { get; }
        IDictionary<string, object> attributes { get; }
    }
}
