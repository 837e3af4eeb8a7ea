// Stands in for the maker's shared logic library: config document naming.
namespace SharedLogicUtils.Config
{
    public static class ConfigUtils
    {
        public static string GetDocumentID(string name, string version) => name + "_" + version;
    }
}
