using UnityEngine;

/// <summary>
/// Provides a destination in screen space where the card being hovered should move in "InspectionOverlayMode" to while hovering
/// </summary>
public interface IHoverInspectionRegionProvider
{
  /// <summary>
  /// Gets the screenspace position where the card should move to visualy.
  /// </summary>
  Vector2 GetHoverCardScreenSpacePosition();
}
