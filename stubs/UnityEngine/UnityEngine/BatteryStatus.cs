// Stand-in for the engine's BatteryStatus enum.
namespace UnityEngine
{
    public enum BatteryStatus { Unknown, Charging, Discharging, NotCharging, Full }
}
