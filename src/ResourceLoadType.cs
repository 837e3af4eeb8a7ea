/// <summary>
/// For generic resource load calls, this is used to determine what type of asset to retrieve.
/// </summary>
public enum ResourceLoadType
{
  /// <summary>
  /// Picks which loading path a generic resource call uses.
  /// </summary>
  Streaming, // Assetbundles built from within StreamingAssets
  AssetBundle, // regular AssetBundle API - use the repository to mod it if necessary
  Resources, // Resources folder - only for debug mods
  External // for loading from external sources 
}
