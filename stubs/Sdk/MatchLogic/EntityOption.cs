// Stands in for the maker's shared match logic library: one selectable entity of a player choice.
namespace MatchLogic
{
    public class EntityOption
    {
    }
}
