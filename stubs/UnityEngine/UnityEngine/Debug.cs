// Stand-in for the engine's Debug: logging through Debug.unityLogger, whose default handler writes to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// This stub's handler writes plain lines to standard output, or to standard error prefixed
        /// with the log type; Unity's default handler writes to the engine's own log and console.
        /// </summary>
        sealed class ConsoleLogHandler : ILogHandler
        {
            public void LogFormat(LogType logType, Object context, string format, params object[] args)
            {
                var text = args == null || args.Length == 0 ? format : string.Format(format, args);
                if (logType == LogType.Log) Console.Out.WriteLine(text); else Console.Error.WriteLine($"{logType}: {text}");
            }
            public void LogException(Exception exception, Object context) => Console.Error.WriteLine($"Exception: {exception}");
        }

        internal static readonly ILogHandler defaultHandler = new ConsoleLogHandler();
        public static ILogger unityLogger { get; } = new Logger(defaultHandler);

        public static void Log(object message) => unityLogger.Log(LogType.Log, message);
        public static void LogWarning(object message) => unityLogger.Log(LogType.Warning, message);
        public static void LogError(object message) => unityLogger.Log(LogType.Error, message);
        public static void LogException(Exception exception) => unityLogger.LogException(exception);
        public static void LogException(Exception exception, Object context) => unityLogger.LogException(exception, context);
        public static void Assert(bool condition) { if (!condition) unityLogger.Log(LogType.Assert, "Assertion failed"); }
    }
}
