// Stands in for the maker's shared match logic library: a view bound to one match entity.
namespace MatchLogic.Views
{
    public interface IEntityView
    {
    }
}
