// Stands in for the maker's insights posting library: queue priority of an insights post.
namespace NewRelicPostAPI
{
    public enum PostPriority { Normal }
}
