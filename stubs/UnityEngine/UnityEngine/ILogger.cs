// Stand-in for the engine's ILogger: the logger behind Debug, passing messages to its logHandler.
using System;

namespace UnityEngine
{
    public interface ILogger : ILogHandler
    {
        ILogHandler logHandler { get; set; }
        void Log(LogType logType, object message);
        void LogException(Exception exception);
        void LogFormat(LogType logType, string format, params object[] args);
    }
}
