// Stands in for the maker's card database library: read view of a card row.
namespace CardDatabase.DataAccess
{
    public interface ICardDataRow
    {
        string CardID { get; }
    }
}
