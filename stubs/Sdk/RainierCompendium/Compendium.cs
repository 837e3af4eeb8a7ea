// Stands in for the maker's compendium library: maps client item keys to their service GUIDs.
using System.Collections.Generic;

namespace RainierCompendium
{
    public class Compendium
    {
        private readonly Dictionary<string, string> guidByKey = new Dictionary<string, string>();

        public void SetPair(string key, string guid) => guidByKey[key] = guid;

        public bool TryGetGuid(string key, out string guid) => guidByKey.TryGetValue(key, out guid);

        public Dictionary<string, string> ToClientServiceDictionary() => new Dictionary<string, string>(guidByKey);
    }
}
