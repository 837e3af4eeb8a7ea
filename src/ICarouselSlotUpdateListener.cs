/// <summary>
/// Defines callbacks triggered when a slot is populated/repopulated or whose positioning within the carousel changes
/// </summary>
public interface ICarouselSlotUpdateListener
{
  /// <summary>
  /// Callback for when the data of the slot is refreshed or reset
  /// </summary>
  void Setup();

  /// <summary>
  /// Callback for when the slot's visibility changes
  /// </summary>
  /// <param name="isOn">Whether the slot is becoming visible or invisible</param>
  void VisibilityChanged(bool isOn);

  /// <summary>
  /// Callback for whenever the carousel is scrolling and the slot updates its normalized position
  /// </summary>
  /// <param name="normalizedSlotPosition">Normalized value of where the slot is in the carousel</param>
  void ScrollPositionChanged(float normalizedSlotPosition);

  /// <summary>
  /// Callback for when the slot is going to be removed from pool but is still visible
  /// </summary>
  void PreSlotDeletion();

  /// <summary>
  /// Returns whether the slot is currently visible
  /// </summary>
  /// <returns>Whether the slot is currently visible</returns>
  bool IsVisible();
}
