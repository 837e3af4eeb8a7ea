// Stands in for the maker's shared logic library: a config document of the config service.
using System.Collections.Generic;

namespace SharedLogicUtils.Config.Models
{
    public class ConfigDocument
    {
        public Dictionary<string, ConfigKey> keys = new Dictionary<string, ConfigKey>();
    }
}
