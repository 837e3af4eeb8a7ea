// Stands in for the maker's shared logic library: one entry of a news page (title/body text or a grid of decks).
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.News
{
    public class NewsContentEntryData
    {
        public NewsContentType NewsContentType;
        public string titleLocId;
        public string bodyLocId;
        public List<string> deckDefinitionIDs = new List<string>();
    }
}
