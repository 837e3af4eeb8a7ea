/*
 * Base for scene managers that start in dependency order through InitializeManager, with
 * Initialize as the hook each manager overrides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class ManagerBase : MonoBehaviour
{
    public virtual List<Type> Dependencies => new List<Type>();

    public string managerId { get; set; }

    public bool initialized { get; private set; }

    private bool _initializing;

    protected virtual void Awake()
    {
        managerId = GetType().Name;
    }

    protected virtual void OnDestroy()
    {
    }

    public virtual void CleanUp()
    {
    }

    protected virtual IEnumerator Initialize()
    {
        yield break;
    }

    /// <summary>
    /// Waits for every dependency found in the scene to finish its Initialize, then runs this one's.
    /// </summary>
    public IEnumerator InitializeManager()
    {
        // A second caller, during or after startup, only waits for the flag, so Initialize runs at
        // most once per instance.
        if (_initializing || initialized)
        {
            while (!initialized)
                yield return null;
            yield break;
        }
        _initializing = true;
        foreach (Type dependency in Dependencies)
        {
            var manager = FindObjectOfType(dependency) as ManagerBase;
            // A dependency that is present but never finishes initializing keeps this manager
            // waiting indefinitely.
            while (manager && !manager.initialized)
                yield return null;
        }
        yield return StartCoroutine(Initialize());
        initialized = true;
        _initializing = false;
    }
}
