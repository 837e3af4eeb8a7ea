/*
 * Gives lazy access to the single scene instance of a component type. Awake registers the
 * instance; before that, the getter searches the scene, and it yields null if none exists.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    public static T instance
    {
        get
        {
            // Unity's null check is also true for a destroyed instance, so the search runs again
            // after a destroy.
            if (!_instance)
                _instance = FindObjectOfType<T>();
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        _instance = (T)this;
    }
}
