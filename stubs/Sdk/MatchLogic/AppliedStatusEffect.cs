// Stands in for the maker's shared match logic library: a status effect applied to a card.
namespace MatchLogic
{
    public class AppliedStatusEffect
    {
    }
}
