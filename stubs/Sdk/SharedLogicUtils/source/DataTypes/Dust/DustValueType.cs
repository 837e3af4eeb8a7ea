// Stands in for the maker's shared logic library: the currency item dust is paid in (dust-value-type config).
namespace SharedLogicUtils.source.DataTypes.Dust
{
    public class DustValueType
    {
        public string item;
    }
}
