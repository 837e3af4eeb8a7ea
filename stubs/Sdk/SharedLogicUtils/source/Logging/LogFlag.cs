// Stands in for the maker's shared logic library: log levels.
namespace SharedLogicUtils.source.Logging
{
    public enum LogFlag { Error }
}
