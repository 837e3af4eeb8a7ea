// Stand-in for the engine's Application: data folders, frame rate, version and platform of this process.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Application
    {
        static readonly string dataPath = Path.Combine(Path.GetTempPath(), "EngineStandIn", Environment.ProcessId.ToString());

        /// <summary>
        /// Unlike Unity's stable per-product folder, this temp folder changes with each process id.
        /// </summary>
        public static string persistentDataPath => Directory.CreateDirectory(dataPath).FullName;
        public static string streamingAssetsPath { get; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static int targetFrameRate { get; set; } = -1;
        public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString(3) ?? "";
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
    }
}
