// Stands in for the maker's shared logic library: kinds of news page entries.
namespace SharedLogicUtils.source.DataTypes.News
{
    public enum NewsContentType { TitleBodyContent, DeckGridContent }
}
