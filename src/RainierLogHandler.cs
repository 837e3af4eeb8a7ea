using System;
using UnityEngine;

/// <summary>
/// Custom log handler to process all Debug.Log* calls to handle log messages
/// </summary>
public class RainierLogHandler  : ILogHandler
{
    /// <summary>
    /// Error code sent to GameManager when an exception occurs before loading finishes.
    /// </summary>
    private const string ERROR_EXCEPTION = "10099";

    // Reference to default Unity log handler
    private ILogHandler m_DefaultLogHandler = null;

    /// <summary>
    /// Constructor to assign reference to default Unity log handler
    /// </summary>
    public RainierLogHandler()
    {
        // Keep track of the default Unity log handler
        m_DefaultLogHandler = Debug.unityLogger.logHandler;
    }

    /// <summary>
    /// Return the default log handler to Unity
    /// </summary>
    public void ResetLogHandler()
    {
        Debug.unityLogger.logHandler = m_DefaultLogHandler;
    }

    /// <summary>
    /// Custom LogFormat to handle processing of message based on LogType
    /// </summary>
    /// <param name="logType">LogType</param>
    /// <param name="context">Context/GameObject</param>
    /// <param name="format">Message format</param>
    /// <param name="args">Arguments for formatted message</param>
    public void LogFormat(LogType logType, UnityEngine.Object context, string format, params object[] args)
    {
        // Custom handle exceptions
        if (logType == LogType.Exception)
        {
            // Exceptions logged through LogFormat are passed on and mirrored to the debug console.
            LogFormatException(logType, context, format, args);
            return;
        }

        // Any other log type is dropped. Calls to this method are compiled in only when
        // FORCE_LOGS_W is defined, and even then its body is empty.
        LogFormatConditional(logType, context, format, args);
    }

    /// <summary>
    /// Conditional methods must return void; without the symbol, the call is removed along with its
    /// argument evaluation.
    /// </summary>
    [System.Diagnostics.Conditional("FORCE_LOGS_W")]
    private void LogFormatConditional(LogType logType, UnityEngine.Object context, string format, params object[] args)
    {
    }

    /// <summary>
    /// string.Format throws if the arguments do not match the format.
    /// </summary>
    private void LogFormatException(LogType logType, UnityEngine.Object context, string format, params object[] args)
    {
        // Call default log message to handle message
        m_DefaultLogHandler.LogFormat(logType, context, format, args);

        // Debug menu logging
        if (DebugManager.instance != null)
            DebugManager.instance.HandleLog(string.Format(format, args), string.Empty, logType);
    }

    /// <summary>
    /// Custom exception logger to set error code before handling message
    /// </summary>
    /// <param name="exception">Exception message</param>
    /// <param name="context">Context/GameObject</param>
    public void LogException(Exception exception, UnityEngine.Object context)
    {
        // Check if we are currently loading the game
        if (GameManager.instance && !GameManager.instance.finishedLoading)
        {
            // Log crash
            // A load error is raised only while GameManager exists and loading has not finished;
            // later exceptions are only logged.
            GameManager.instance.HasLoadError(ERROR_EXCEPTION);
        }

        // Call default log message to handle message
        m_DefaultLogHandler.LogException(exception, context);

        // Debug menu logging
        if (DebugManager.instance != null)
            DebugManager.instance.HandleLog(exception.Message, exception.StackTrace, LogType.Exception);
    }
}
