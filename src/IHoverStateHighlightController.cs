/// <summary>
/// An interface for setting a card3Ds hover highlight state
/// </summary>
public interface IHoverStateHighlightController
{
  /// <summary>
  /// Switches the hover highlight on or off for a card.
  /// </summary>
  void SetHoverHighlight(bool isHovering);
}
