// Stands in for the maker's shared logic library: currency kinds.
namespace SharedLogicUtils.source.DataTypes
{
    public enum CurrencyType { Soft, Hard, Trade }
}
