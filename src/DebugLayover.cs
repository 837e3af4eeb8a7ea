using UnityEngine;

/// <summary>
/// The debug overlay; its EasyDebug screen shows the debug items.
/// </summary>
public class DebugLayover : MonoSingleton<DebugLayover>
{
    [SerializeField] private EasyDebugScreen easyDebug;

    public EasyDebugScreen EasyDebug
    {
        get
        {
            if (!easyDebug)
                easyDebug = GetComponentInChildren<EasyDebugScreen>() ?? gameObject.AddComponent<EasyDebugScreen>();
            return easyDebug;
        }
    }
}
