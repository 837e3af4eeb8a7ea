// Stand-in for the engine's Logger: the ILogger behind Debug.unityLogger, passing messages to its logHandler.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Every message is passed to logHandler, because this stub has neither the logEnabled switch
    /// nor the filterLogType filter that Unity's Logger applies.
    /// </summary>
    public class Logger : ILogger
    {
        public Logger(ILogHandler logHandler) { this.logHandler = logHandler; }

        public ILogHandler logHandler { get; set; }

        public void Log(LogType logType, object message) => logHandler.LogFormat(logType, null, "{0}", message?.ToString() ?? "Null");
        public void LogException(Exception exception) => LogException(exception, null);
        public void LogException(Exception exception, Object context) => logHandler.LogException(exception, context);
        public void LogFormat(LogType logType, string format, params object[] args) => LogFormat(logType, null, format, args);
        public void LogFormat(LogType logType, Object context, string format, params object[] args) => logHandler.LogFormat(logType, context, format, args);
    }
}
