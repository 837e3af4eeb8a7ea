using System;
using System.Collections;
using System.Collections.Generic;
using RainierClientSDK.source.PlayerStats;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes.PlayerStats;
using MatchLogic;
using UnityEngine;

/// <summary>
/// Controls access to player stats
/// </summary>
public class PlayerStatsManager : ManagerSingleton<PlayerStatsManager>
{
    public override List<Type> Dependencies
    {
        get { return new List<Type>() { typeof(NetworkManager) }; }
    }

    // Logic for retrieving player stats
    private IPlayerStatsController _playerStatsController;
    
    /// <summary>
    /// Event for when stats are updated
    /// </summary>
    public Action OnStatsUpdated
    {
        // Reading or setting this before Initialize has created the controller throws a null
        // reference.
        get => _playerStatsController.OnStatsUpdated;
        set => _playerStatsController.OnStatsUpdated = value;
    }

    /// <summary>
    /// Manager initialization
    /// </summary>
    protected override IEnumerator Initialize()
    { 
        _playerStatsController = PlayerStatsControllerFactory.Create(this);

        if (DebugManager.instance)
        {
            DebugManager.instance.AddManagerModeDebugDropdown(this);
        }

        // Started as a separate coroutine and not awaited, so Initialize finishes before the stats
        // have arrived.
        StartCoroutine(_playerStatsController.UpdateAllStatsCoroutine());
        yield break;
    }

    /// <summary>
    /// Update the stats for the current game mode, plus overall stats
    /// </summary>
    public void UpdateEndGameStats()
    {
        // Two separate requests, one for the mode just played and one for the overall bucket; the
        // controller queue runs them in this order.
        UpdateStats(NetworkMatchController.gameplayType, NetworkMatchController.gameMode);
        UpdateStats(TrackedStats.GAMEPLAY_TYPE_FOR_OVERALL_STATS, TrackedStats.GAMEMODE_FOR_OVERALL_STATS);
    }

    private void UpdateStats(GameplayType gameplayType, GameMode gameMode)
    {
        StartCoroutine(_playerStatsController.UpdateStatsCoroutine(gameplayType, gameMode));
    }

    /// <summary>
    /// Get the requested stat
    /// </summary>
    /// <param name="gameplayType">The gameplay type</param>
    /// <param name="gameMode">The game mode</param>
    /// <param name="trackedStatType">The stat we want to get</param>
    /// <returns>The requested stat</returns>
    public object GetStat(GameplayType gameplayType, GameMode gameMode, TrackedStatType trackedStatType)
    {
        return _playerStatsController.GetStat(gameplayType, gameMode, trackedStatType);
    }
}
