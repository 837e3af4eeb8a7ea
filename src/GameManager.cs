/*
 * Awake keeps the object across scene loads and installs a new log handler as Unity's logger
 * handler. Start orders all ManagerBase objects by dependency, starts each one's InitializeManager
 * coroutine, then waits frame by frame for each to report initialized. Waiting stops at the first
 * error code given to HasLoadError, and finishedLoading is set only when every manager was
 * initialized. OnDestroy cleans up each manager that still exists and resets the log handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start of the game: brings every manager of the scene up in the order their Dependencies give.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    public bool finishedLoading { get; private set; }

    public string loadErrorCode { get; private set; }

    public List<ManagerBase> managers { get; private set; } = new List<ManagerBase>();

    private RainierLogHandler _logHandler;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        _logHandler = new RainierLogHandler();
        Debug.unityLogger.logHandler = _logHandler;
    }

    private IEnumerator Start()
    {
        // All coroutines are started in the same frame, in dependency order.
        managers = OrderByDependencies(FindObjectsOfType<ManagerBase>());
        foreach (var manager in managers)
            StartCoroutine(manager.InitializeManager());

        // Waiting in list order is enough, since finishedLoading is set only after every manager
        // has been seen initialized.
        foreach (var manager in managers)
        {
            while (!manager.initialized)
            {
                // An error ends Start without setting finishedLoading, and the error code stays
                // readable in loadErrorCode.
                if (loadErrorCode != null)
                    yield break;
                yield return null;
            }
        }
        finishedLoading = true;
    }

    private void OnDestroy()
    {
        foreach (var manager in managers)
        {
            // Unity's null check skips managers already destroyed.
            if (manager)
                manager.CleanUp();
        }
        _logHandler?.ResetLogHandler();
    }

    /// <summary>
    /// Keeps the first error code raised while loading; loading stops waiting once one is set.
    /// </summary>
    public void HasLoadError(string errorCode)
    {
        // The first error is kept; later ones are ignored.
        if (loadErrorCode == null)
            loadErrorCode = errorCode;
    }

    public static bool IsLandscapeAspectRatio()
    {
        // A square screen counts as landscape.
        return Screen.width >= Screen.height;
    }

    private static List<ManagerBase> OrderByDependencies(ManagerBase[] found)
    {
        var byType = new Dictionary<Type, ManagerBase>();
        foreach (var manager in found)
            byType[manager.GetType()] = manager;

        var ordered = new List<ManagerBase>();
        var visited = new HashSet<ManagerBase>();
        // Depth first, so each manager's dependencies are added before it. Example: A depends on B
        // and B on C, and found [A, B, C] gives [C, B, A]. A manager is marked visited on entry,
        // so a cycle stops at the manager already being visited.
        void Visit(ManagerBase manager)
        {
            if (!visited.Add(manager))
                return;
            foreach (Type dependency in manager.Dependencies)
            {
                // Dependencies with no manager in the scene are skipped.
                if (byType.TryGetValue(dependency, out var dependencyManager))
                    Visit(dependencyManager);
            }
            ordered.Add(manager);
        }
        foreach (var manager in found)
            Visit(manager);
        return ordered;
    }
}
