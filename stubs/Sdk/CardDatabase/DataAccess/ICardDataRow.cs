// Stands in for the maker's card database library: read view of a card row.
namespace CardDatabase.DataAccess
{
    public interface ICardDataRow
    {
        string CardID { get; }
        string EnglishCardName { get; }
        int ArchetypeID { get; }
        string Rarity { get; }
        int OwnedQuantity { get; }
        FormatFlags CardFormat();
    }
}
