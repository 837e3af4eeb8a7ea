// Stands in for the maker's shared logic library: a logger that drops every message.
namespace SharedLogicUtils.source.Logging.Implementations
{
    public class NullLogger : ILogger
    {
        public void Log(string message, LogFlag flag) { }
    }
}
