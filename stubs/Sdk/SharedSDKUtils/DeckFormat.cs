// Stands in for the maker's shared SDK utilities: deck formats (FormatMax ends the list).
namespace SharedSDKUtils
{
    public enum DeckFormat { Standard, Expanded, FormatMax }
}
