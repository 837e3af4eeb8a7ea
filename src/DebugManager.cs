using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Home of the debug tools: the log console, the manager mode dropdowns and the debug command registries.
/// </summary>
public class DebugManager : ManagerSingleton<DebugManager>
{
    public struct LogEntry
    {
        public string message;
        public string stackTrace;
        public LogType type;
    }

    private const int MAX_LOG_ENTRIES = 500;

    public readonly List<LogEntry> logEntries = new List<LogEntry>();

    public readonly Dictionary<string, string[]> managerModeDropdowns = new Dictionary<string, string[]>();

    public DebugCommandRunner CommandRunner { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        CommandRunner = new DebugCommandRunner(new DebugCommandRegistry());
    }

    public void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (logEntries.Count >= MAX_LOG_ENTRIES)
            logEntries.RemoveAt(0);
        logEntries.Add(new LogEntry { message = logString, stackTrace = stackTrace, type = type });
    }

    public void AddManagerModeDebugDropdown(ManagerBase manager)
    {
        AddManagerModeDebugDropdown<ManagerMode.Option>(manager);
    }

    /// <summary>
    /// Lists the modes a manager can run in under its id in the debug layover.
    /// </summary>
    public void AddManagerModeDebugDropdown<TMode>(ManagerBase manager) where TMode : Enum
    {
        managerModeDropdowns[manager.managerId] = Enum.GetNames(typeof(TMode));
    }
}
