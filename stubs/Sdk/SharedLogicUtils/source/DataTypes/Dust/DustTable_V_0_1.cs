// Stands in for the maker's shared logic library: one dust table of the dust-table config (cards picked by a card-database filter).
namespace SharedLogicUtils.source.DataTypes.Dust
{
    public class DustTable_V_0_1
    {
        public string filter;
        public int dustValue;
        public int maxCards;
    }
}
