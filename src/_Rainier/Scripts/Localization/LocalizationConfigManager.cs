/*
 * A manager initialized after ConfigManager. It fetches the string table for the saved language
 * from the localization config document and hands it to LocalizationManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using LANNOLIX.Localization;
using UnityEngine;

namespace _Rainier.Scripts.Localization
{
    /// <summary>
    /// Loads the strings of the player's language from the localization config document into the LocalizationManager.
    /// </summary>
    public class LocalizationConfigManager : ManagerSingleton<LocalizationConfigManager>
    {
        private const string LOCALIZATION_DOC_ID = "localization_0.0";
        private const string LANGUAGE_TAG_PREF = "LANGUAGE_TAG";
        private const string DEFAULT_LANGUAGE = "en";

        /// <summary>
        /// Listing ConfigManager here makes it a dependency, so the fetch below has a config source
        /// to read from.
        /// </summary>
        public override List<Type> Dependencies => new List<Type> { typeof(ConfigManager) };

        protected override IEnumerator Initialize()
        {
            // The language tag comes from PlayerPrefs, or "en" if none is saved. The response
            // callback ignores its argument; only the returned task is used.
            Task<Dictionary<string, string>> task = ConfigManager.GetValueAsync<Dictionary<string, string>>(LOCALIZATION_DOC_ID, PlayerPrefs.GetString(LANGUAGE_TAG_PREF, DEFAULT_LANGUAGE), response => { });
            yield return task.AsIEnumerator();
            // When the task faulted or returned null, the strings are left as they were and
            // initialization still ends normally.
            if (!task.IsFaulted && task.Result != null)
                LocalizationManager.Instance.SetStrings(task.Result);
        }
    }
}
