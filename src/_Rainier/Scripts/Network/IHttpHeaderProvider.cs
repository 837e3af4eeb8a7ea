/*
 * Supplies a header name-to-value dictionary for outgoing HTTP requests.
 */
using System.Collections.Generic;

namespace _Rainier.Scripts.Network
{
    public interface IHttpHeaderProvider
    {
        Dictionary<string, string> GetHeaders();
    }
}
