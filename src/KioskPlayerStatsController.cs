using System;
using System.Collections;
using MatchLogic;
using SharedLogicUtils.source.DataTypes.PlayerStats;

/// <summary>
/// Player stats controller for kiosk mode, which has no stats
/// </summary>
public class KioskPlayerStatsController : IPlayerStatsController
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
        // Always reports 0, unlike the mock controller, which returns null.
        return 0;
    }
}
