/*
 * Contract for refreshing player stats by coroutine and reading them back. A refresh can cover all
 * stats or a single gameplay type and mode.
 */
using MatchLogic;
using SharedLogicUtils.source.DataTypes.PlayerStats;
using System;
using System.Collections;
using System.Collections.Generic;

public interface IPlayerStatsController
{
  Action OnStatsUpdated { get; set; }

  IEnumerator UpdateAllStatsCoroutine();
  IEnumerator UpdateStatsCoroutine(GameplayType gameplayType, GameMode gameMode);
  /// <summary>
  /// Returns an untyped object, so callers cast it to match the TrackedStatType they asked for.
  /// </summary>
  object GetStat(GameplayType gameplayType, GameMode gameMode, TrackedStatType trackedStatType);
}
