/*
 * Gives each manager type a static instance. It is set in Awake, where the latest Awake wins, or
 * found in the scene on first access, and cleared only when that same instance is destroyed.
 */
using UnityEngine;

public abstract class ManagerSingleton<T> : ManagerBase where T : ManagerSingleton<T>
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (!_instance)
                _instance = FindObjectOfType<T>();
            return _instance;
        }
    }

    protected override void Awake()
    {
        _instance = (T)this;
        base.Awake();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_instance == this)
            _instance = null;
    }
}
