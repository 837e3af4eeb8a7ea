using System.Collections.Generic;

namespace LANNOLIX.Localization
{
    /// <summary>
    /// The localized strings of the current language by id; an id without a string reads as itself.
    /// </summary>
    public class LocalizationManager
    {
        public static LocalizationManager Instance { get; } = new LocalizationManager();

        private Dictionary<string, string> _strings = new Dictionary<string, string>();

        public void SetStrings(Dictionary<string, string> strings)
        {
            _strings = strings;
        }

        public string GetString(string id)
        {
            return id != null && _strings.TryGetValue(id, out string value) ? value : id;
        }
    }
}
