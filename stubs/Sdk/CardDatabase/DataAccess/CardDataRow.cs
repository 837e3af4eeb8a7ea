// Stands in for the maker's card database library: one card of the client card database (loaded from the card config JSON).
namespace CardDatabase.DataAccess
{
    public class CardDataRow : ICardDataRow
    {
        public string CardID { get; set; }
        public string EnglishCardName { get; set; }
        public int ArchetypeID { get; set; }
        public string Rarity { get; set; }
        public string ExpansionID { get; set; }
        public FormatFlags Formats { get; set; }
        public bool IsParallelHolo { get; set; }
        public int OwnedQuantity { get; set; }

        public FormatFlags CardFormat() => Formats;

        public string GetImageAssetBundleName() => CardID.ToLowerInvariant();
    }
}
