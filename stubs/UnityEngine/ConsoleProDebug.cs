// Stands in for the Console Pro editor asset's watch call: logs the watched value.
using UnityEngine;

public static class ConsoleProDebug
{
    public static void Watch(string name, string value)
    {
        Debug.Log($"{name}: {value}");
    }
}
