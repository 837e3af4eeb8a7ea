/*
 * Base for an overlay screen. Activate and Deactivate go through the OverlayManager singleton,
 * which calls back OnActivate or OnDeActivate to set IsActive and show or hide the object. Start
 * marks the screen initialized, and Initialize can also be called earlier.
 */
using UnityEngine;

public class OverlayScreenGroup : MonoBehaviour
{
    public bool IsActive { get; private set; }
    public bool IsInitialized { get; private set; }

    protected virtual void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        IsInitialized = true;
    }

    public virtual void Activate()
    {
        ManagerSingleton<OverlayManager>.instance.OpenOverlay(this);
    }

    public virtual void Deactivate()
    {
        ManagerSingleton<OverlayManager>.instance.CloseOverlay(this);
    }

    /// <summary>
    /// This overload forwards to the parameterless one, so a subclass may override either.
    /// </summary>
    public virtual void OnActivate(OverlayManager manager)
    {
        OnActivate();
    }

    public virtual void OnActivate()
    {
        IsActive = true;
        gameObject.SetActive(true);
    }

    public virtual void OnDeActivate()
    {
        IsActive = false;
        gameObject.SetActive(false);
    }
}
