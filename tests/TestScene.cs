using System.IO;
using System.Linq;
using RainierClientSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Engine and server state are static: every test starts from a fresh world and server.
public static class TestScene
{
    public static string ExampleSeed => File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "server.json"));

    public static void Reset(string serverJson = null)
    {
        EngineHost.Reset();
        ServerState.Reset();
        NetworkMatchController.currentMatch = null;
        LANNOLIX.Localization.LocalizationManager.Instance.SetStrings(new System.Collections.Generic.Dictionary<string, string>());
        if (serverJson != null)
            ServerState.LoadJson(serverJson);
    }

    public static T Add<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    // Starts the managers the way GameManager does, each waiting for its dependencies, and steps frames until all are up.
    public static void Initialize(params ManagerBase[] managers)
    {
        foreach (var manager in managers)
            manager.StartCoroutine(manager.InitializeManager());
        Assert.True(EngineHost.StepUntil(() => managers.All(m => m.initialized), 5000, 0.1f), "managers did not initialize");
    }
}
