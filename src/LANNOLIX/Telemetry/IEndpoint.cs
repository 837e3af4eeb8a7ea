/*
 * A telemetry destination that sends one named event asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LANNOLIX.Telemetry
{
    public interface IEndpoint
    {
        Task SendEvent(string eventName, IDictionary<string, object> data);
    }
}
