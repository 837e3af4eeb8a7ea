/*
 * Toggles the blur object and tracks its state; IsBlurred updates even when no blur object is
 * assigned.
 */
using UnityEngine;

public class OverlayAnimations : MonoBehaviour
{
    [SerializeField] private GameObject blur;

    public bool IsBlurred { get; private set; }

    public void AnimateOverlayBlur(bool show)
    {
        IsBlurred = show;
        if (blur) blur.SetActive(show);
    }
}
