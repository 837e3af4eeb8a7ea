/// <summary>
/// Types of sprite atlases available at runtime.
/// </summary>
public enum SpriteAtlasTypes
{
  /// <summary>
  /// Picks which sprite atlas to load.
  /// </summary>
  Energy,
  Stage,
  Property,
  CondensedCardStandardArtBackground,
  OuterBorder,
  CondensedCardFullArtBackground
}
