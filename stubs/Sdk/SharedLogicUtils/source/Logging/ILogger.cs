// Stands in for the maker's shared logic library: logger interface.
namespace SharedLogicUtils.source.Logging
{
    public interface ILogger
    {
        void Log(string message, LogFlag flag);
    }
}
