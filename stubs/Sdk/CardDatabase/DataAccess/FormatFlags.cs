// Stands in for the maker's card database library: the formats a card belongs to.
namespace CardDatabase.DataAccess
{
    [System.Flags]
    public enum FormatFlags { NONE = 0, STANDARD = 1, EXPANDED = 2, UNLIMITED = 4, SCHEMA = 8 }
}
