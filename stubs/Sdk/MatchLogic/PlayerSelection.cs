// Stands in for the maker's shared match logic library: a selection the server asks a player for.
namespace MatchLogic
{
    public class PlayerSelection
    {
    }
}
