// Stands in for the maker's shared match logic library: game modes.
namespace MatchLogic
{
    public enum GameMode { Invalid, Standard, LimitedTournament, Challenge }
}
