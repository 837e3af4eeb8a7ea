// Stands in for the maker's shared logic library: the player statistics the server tracks.
namespace SharedLogicUtils.source.DataTypes.PlayerStats
{
    public enum TrackedStatType { GamesPlayed, Wins, Losses, WinStreak, BestWinStreak }
}
