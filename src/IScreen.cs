using UnityEngine;

/// <summary>
/// Wrapper interface for Unity's Screen class.
/// </summary>
public interface IScreen
{
    int width { get; }
    int height { get; }
    /// <summary>
    /// safeArea is the part of the screen that is not covered by notches or rounded corners.
    /// </summary>
    Rect safeArea { get; }
    FullScreenMode fullScreenMode { get; set; } 
    void SetResolution(int width, int height, FullScreenMode fullscreenMode);
    void SetResolution(int width, int height, bool fullscreen);
}

/// <summary>
/// Provides the target transform for a selection marker.
/// </summary>
public interface ISelectionMarkerTargetProvider
{
    RectTransform GetTarget();
}
