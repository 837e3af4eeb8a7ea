/*
 * Gives mock mode no stats: both update coroutines end at once without fetching or raising
 * OnStatsUpdated, and GetStat always returns null, where the kiosk controller returns 0.
 */
using System;
using System.Collections;
using MatchLogic;
using SharedLogicUtils.source.DataTypes.PlayerStats;

/// <summary>
/// Player stats controller for mock mode
/// </summary>
public class MockPlayerStatsController : IPlayerStatsController
{
    public Action OnStatsUpdated { get; set; }

    public IEnumerator UpdateAllStatsCoroutine()
    {
        yield break;
    }

    public IEnumerator UpdateStatsCoroutine(GameplayType gameplayType, GameMode gameMode)
    {
        yield break;
    }

    public object GetStat(GameplayType gameplayType, GameMode gameMode, TrackedStatType trackedStatType)
    {
        return null;
    }
}
