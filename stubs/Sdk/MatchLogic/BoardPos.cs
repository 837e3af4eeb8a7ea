// Stands in for the maker's shared match logic library: board positions.
namespace MatchLogic
{
    public enum BoardPos { NONE }
}
