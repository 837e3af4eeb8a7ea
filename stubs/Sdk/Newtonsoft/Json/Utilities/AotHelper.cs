// Stands in for the AOT helper of the engine's Newtonsoft.Json build: makes sure a generic list type is compiled ahead of time.
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
    public static class AotHelper
    {
        public static void EnsureList<T>()
        {
            new List<T>();
        }
    }
}
