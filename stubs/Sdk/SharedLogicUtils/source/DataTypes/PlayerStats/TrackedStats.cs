// Stands in for the maker's shared logic library: the stats the server keeps for one gameplay type and mode.
using System;
using System.Collections.Generic;
using MatchLogic;

namespace SharedLogicUtils.source.DataTypes.PlayerStats
{
    public class TrackedStats
    {
        public const GameplayType GAMEPLAY_TYPE_FOR_OVERALL_STATS = GameplayType.Invalid;
        public const GameMode GAMEMODE_FOR_OVERALL_STATS = GameMode.Invalid;

        public GameplayType gameplayType;
        public GameMode gameMode;
        public Dictionary<TrackedStatType, object> stats = new Dictionary<TrackedStatType, object>();

        public static string GetKey(GameplayType gameplayType, GameMode gameMode) => gameplayType + "_" + gameMode;

        public T GetStat<T>(TrackedStatType statType)
        {
            if (stats == null || !stats.TryGetValue(statType, out var value) || value == null) return default;
            if (value is T typed) return typed;
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
