// Stands in for the maker's shared logic library: a set of items sold or granted together, with its price.
namespace SharedLogicUtils.source.DataTypes
{
    public class ItemSet
    {
        public string id;
        public ItemSetCosts costs = new ItemSetCosts();
    }
}
