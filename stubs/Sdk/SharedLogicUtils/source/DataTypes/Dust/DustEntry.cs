// Stands in for the maker's shared logic library: dust value and copy limit of one item.
namespace SharedLogicUtils.source.DataTypes.Dust
{
    public class DustEntry
    {
        public int dustValue;
        public int maxCards;
    }
}
