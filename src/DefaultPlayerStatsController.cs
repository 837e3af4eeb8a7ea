/*
 * Fetches player stats from the backend and caches them per gameplay-type-and-mode key, raising
 * OnStatsUpdated after each successful fetch. Each update coroutine queues a fresh GUID, waits
 * until it reaches the head, polls its task once per frame, then dequeues. Fetches therefore run
 * one at a time in the order they started. GetStat reads only the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MatchLogic;
using RainierClientSDK.source.PlayerStats;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes.PlayerStats;

/// <summary>
/// Player stats controller that retrieves stats from the backend, one request at a time
/// </summary>
public class DefaultPlayerStatsController : IPlayerStatsController
{
    // Requests waiting for their turn, in order
    private readonly Queue<Guid> _requestQueue = new Queue<Guid>();

    // Stats keyed by gameplay type and game mode
    private Dictionary<string, TrackedStats> gameplayTypeAndModeToStatsMap = new Dictionary<string, TrackedStats>();

    public Action OnStatsUpdated { get; set; }

    public IEnumerator UpdateAllStatsCoroutine()
    {
        yield return WaitForTurn("GetAllStats()");

        var task = PlayerStats.GetAllPlayerStatsAsync(OnQueryServiceError);
        while (!task.IsCompleted)
        {
            yield return null;
        }

        if (!task.IsFaulted && task.Result != null)
        {
            // Replaces the whole cache, so keys missing from the all-stats result are dropped.
            gameplayTypeAndModeToStatsMap = task.Result.gameTypeAndModeStats;
            OnStatsUpdated?.Invoke();
        }

        // Reached on success and failure alike, since a head id left in the queue would make every
        // later request wait forever.
        EndTurn();
    }

    public IEnumerator UpdateStatsCoroutine(GameplayType gameplayType, GameMode gameMode)
    {
        yield return WaitForTurn($"UpdateStatsCoroutine({gameplayType}, {gameMode})");

        var task = PlayerStats.GetPlayerStatsAsync(gameplayType, gameMode, OnQueryServiceError);
        while (!task.IsCompleted)
        {
            yield return null;
        }

        if (!task.IsFaulted && task.Result != null)
        {
            var statsKey = TrackedStats.GetKey(gameplayType, gameMode);
            // Only this one key is overwritten; other cached modes stay as they were.
            gameplayTypeAndModeToStatsMap[statsKey] = task.Result;
            OnStatsUpdated?.Invoke();
        }

        EndTurn();
    }

    public object GetStat(GameplayType gameplayType, GameMode gameMode, TrackedStatType trackedStatType)
    {
        gameplayTypeAndModeToStatsMap.TryGetValue(TrackedStats.GetKey(gameplayType, gameMode), out var stats);
        if (stats != null)
        {
            return stats.GetStat<object>(trackedStatType);
        }

        return null;
    }

    private IEnumerator WaitForTurn(string source)
    {
        var requestId = Guid.NewGuid();
        _requestQueue.Enqueue(requestId);

        // With ids A then B queued, B's coroutine checks the head each frame until A's EndTurn
        // dequeues A.
        while (_requestQueue.Peek() != requestId)
        {
            yield return null;
        }
    }

    private void EndTurn()
    {
        _requestQueue.Dequeue();
    }

    private static void OnQueryServiceError(ErrorResponse response)
    {
    }
}
