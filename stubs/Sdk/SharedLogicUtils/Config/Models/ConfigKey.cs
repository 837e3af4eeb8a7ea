// Stands in for the maker's shared logic library: one key of a config document; contentString holds its JSON.
namespace SharedLogicUtils.Config.Models
{
    public class ConfigKey
    {
        public string contentString;
    }
}
