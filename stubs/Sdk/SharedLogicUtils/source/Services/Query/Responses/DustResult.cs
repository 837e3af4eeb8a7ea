// Stands in for the maker's shared logic library: what dusting one item's surplus gives.
namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class DustResult
    {
        public int howManyTurnedToDust;
    }
}
