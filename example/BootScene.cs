/*
 * Creates one GameObject carrying GameManager and then one GameObject per type in Managers, each
 * named after its type, all inside the callback given to EngineHost.Build. Before the scene runs,
 * a few private fields are filled by name: the login manager gets the user name and password, and
 * the manager with key and uri fields gets a fixed key and the insights address. PTCSLoginManager
 * also gets a child object carrying a LoginWebView. Build returns the GameManager that the
 * callback created.
 */
using System;
using _Rainier.Scripts.Localization;
using LANNOLIX.PTCS;
using LANNOLIX.UI.News;
using UnityEngine;

// Builds the boot scene the way the game's scene holds it: GameManager and one object per manager, wired by serialized fields.
public static class BootScene
{
    /// <summary>
    /// Components are added in this array order, but GameManager re-sorts them by their
    /// Dependencies, so this list does not alone set the order in which managers start.
    /// </summary>
    public static readonly Type[] Managers =
    {
        typeof(DebugManager), typeof(ConfigManager), typeof(LoginManager), typeof(NetworkManager), typeof(CommandLineOptionsProvider),
        typeof(GameSettingsEndpoint), typeof(LocalizationConfigManager), typeof(CardDatabaseManager), typeof(RainierManager),
        typeof(PlayerInventoryManager), typeof(QuestManager), typeof(InboxManager), typeof(ShopDataManager), typeof(ItemSetDatabaseManager),
        typeof(ExpansionChallengeManager), typeof(PlayerStatsManager), typeof(TelemetryManagerWrapper), typeof(NewRelicManager),
        typeof(PTCSLoginManager), typeof(TestSetBoardState), typeof(InteractionManager), typeof(DustManager), typeof(DeckValidationManager),
        typeof(AvatarManager), typeof(NewsDataManager), typeof(OverlayManager),
    };

    public static GameManager Build(string userName, string password, string insightsUri = null)
    {
        // Assigned only inside the callback; if EngineHost.Build returns before running it, Build
        // returns null.
        GameManager game = null;
        EngineHost.Build(() =>
        {
            game = new GameObject("GameManager").AddComponent<GameManager>();
            foreach (var type in Managers)
            {
                // AddComponent(Type) returns a plain Component, so the checks below use type
                // patterns to reach each manager's own fields.
                var manager = new GameObject(type.Name).AddComponent(type);
                if (manager is LoginManager login)
                {
                    EngineHost.SetField(login, "userName", userName);
                    EngineHost.SetField(login, "password", password);
                }
                if (manager is NewRelicManager)
                {
                    EngineHost.SetField(manager, "key", "local-insert-key");
                    EngineHost.SetField(manager, "uri", insightsUri);
                }
                // The web view is parented under the manager's transform, so it is created and
                // destroyed together with that manager object.
                if (manager is PTCSLoginManager)
                    new GameObject("LoginWebView").AddComponent<LoginWebView>().transform.SetParent(manager.transform);
            }
        });
        return game;
    }
}
