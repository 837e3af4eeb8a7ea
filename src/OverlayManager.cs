/*
 * Keeps the open overlays as a stack with the newest last. It shows one shared blocker while any
 * overlay is open and notifies each overlay when it opens or closes. Overlays reach it through
 * their Activate and Deactivate.
 */
using System.Collections.Generic;
using LANNOLIX.UI.News;
using UnityEngine;

public class OverlayManager : ManagerSingleton<OverlayManager>
{
    public NewsOverlay newsOverlay;

    [SerializeField] private GameObject blocker;

    private readonly List<OverlayScreenGroup> openOverlays = new List<OverlayScreenGroup>();

    /// <summary>
    /// The top of the stack is the most recently opened overlay, or null when none is open.
    /// </summary>
    public OverlayScreenGroup currentOverlay => openOverlays.Count > 0 ? openOverlays[openOverlays.Count - 1] : null;

    /// <summary>
    /// True while the blocker is shown, that is while an overlay is open.
    /// </summary>
    public bool HasBlocker()
    {
        return blocker && blocker.activeSelf;
    }

    public void OpenOverlay(OverlayScreenGroup overlay)
    {
        // Removing first moves an overlay that is already open to the top instead of listing it
        // twice.
        openOverlays.Remove(overlay);
        openOverlays.Add(overlay);
        if (blocker) blocker.SetActive(true);
        overlay.OnActivate(this);
    }

    public void CloseOverlay()
    {
        if (currentOverlay) CloseOverlay(currentOverlay);
    }

    public void CloseOverlay(OverlayScreenGroup overlay)
    {
        openOverlays.Remove(overlay);
        // The blocker stays up while other overlays remain open beneath the closed one.
        if (blocker) blocker.SetActive(openOverlays.Count > 0);
        overlay.OnDeActivate();
    }

    public void CloseAllOverlays()
    {
        while (currentOverlay) CloseOverlay(currentOverlay);
    }
}
