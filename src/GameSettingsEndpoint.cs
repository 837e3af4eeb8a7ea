/*
 * Loads a string-to-string settings map from the config store once, during manager startup after
 * ConfigManager, and answers key lookups from it. If the load faults or returns null, the empty
 * map stays, so every lookup reports false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// The game settings the server publishes (poll intervals and the like), read once at start.
/// </summary>
public class GameSettingsEndpoint : ManagerSingleton<GameSettingsEndpoint>
{
    private const string GAME_SETTINGS_DOC_ID = "game-settings_0.0";
    private const string GAME_SETTINGS_KEY = "settings";

    private Dictionary<string, string> _settings = new Dictionary<string, string>();

    public override List<Type> Dependencies => new List<Type> { typeof(ConfigManager) };

    protected override IEnumerator Initialize()
    {
        // The response callback does nothing; only the task's result is used.
        Task<Dictionary<string, string>> task = ConfigManager.GetValueAsync<Dictionary<string, string>>(GAME_SETTINGS_DOC_ID, GAME_SETTINGS_KEY, response => { });
        yield return task.AsIEnumerator();
        if (!task.IsFaulted && task.Result != null)
            _settings = task.Result;
    }

    public bool TryGetSetting(string key, out string value)
    {
        return _settings.TryGetValue(key, out value);
    }
}
