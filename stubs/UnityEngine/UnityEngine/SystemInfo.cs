// Stand-in for the engine's SystemInfo: battery level and status read from the machine's first battery (-1 and Unknown without one).
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string Battery => Directory.Exists("/sys/class/power_supply") ? Directory.GetDirectories("/sys/class/power_supply", "BAT*").FirstOrDefault() : null;
        static string Read(string file) => Battery is string b && File.Exists(Path.Combine(b, file)) ? File.ReadAllText(Path.Combine(b, file)).Trim() : null;

        public static float batteryLevel => int.TryParse(Read("capacity"), out var c) ? c / 100f : -1f;
        public static BatteryStatus batteryStatus => Read("status") switch
        {
            "Charging" => BatteryStatus.Charging,
            "Discharging" => BatteryStatus.Discharging,
            "Not charging" => BatteryStatus.NotCharging,
            "Full" => BatteryStatus.Full,
            _ => BatteryStatus.Unknown,
        };
    }
}
