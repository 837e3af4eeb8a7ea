using System.Collections.Generic;

/// <summary>
/// Describes behavior for all overlays capable of displaying multiple cards
/// </summary>
public interface IMultiCardDisplayOverlay
{
  /// <summary>
  /// Creates a grid of Card display prefabs based on value of 'cardsToShow',
  /// uses an object pool of card models to display the cards
  /// </summary>
  /// <param name="cardsToShow">List of the cards to be displayed</param>
  void ShowCardGridInspectionOverlay(List<Card3D> cardsToShow);

  /// <summary>
  /// Hides Card Grid by tweening the overlay off the screen
  /// </summary>
  void CloseInspectionGrid();

  /// <summary>
  /// States the Inspect Grid's visibility
  /// </summary>
  bool IsInspectionGridOpen();
}
