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
    // An exception logged meanwhile (a manager's Initialize that throws) fails the test.
    public static void Initialize(params ManagerBase[] managers)
    {
        var logged = new ExceptionRecorder(Debug.unityLogger.logHandler);
        Debug.unityLogger.logHandler = logged;
        foreach (var manager in managers)
            manager.StartCoroutine(manager.InitializeManager());
        bool up = EngineHost.StepUntil(() => managers.All(m => m.initialized), 5000, 0.1f);
        Debug.unityLogger.logHandler = logged.inner;
        Assert.Empty(logged.exceptions);
        Assert.True(up, "managers did not initialize");
    }

    sealed class ExceptionRecorder : ILogHandler
    {
        public readonly ILogHandler inner;
        public readonly System.Collections.Generic.List<System.Exception> exceptions = new System.Collections.Generic.List<System.Exception>();

        public ExceptionRecorder(ILogHandler inner) { this.inner = inner; }

        public void LogFormat(LogType logType, Object context, string format, params object[] args) => inner.LogFormat(logType, context, format, args);

        public void LogException(System.Exception exception, Object context)
        {
            exceptions.Add(exception);
            inner.LogException(exception, context);
        }
    }
}
