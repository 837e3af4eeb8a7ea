// Stands in for the maker's shared logic library: the price of an item set per currency.
namespace SharedLogicUtils.source.DataTypes
{
    public class ItemSetCosts
    {
        public long hard;
        public long soft;
        public long trade;
    }
}
