namespace LANNOLIX.GameSettingsPackage
{
  /// <summary>
  /// Allows other objects to request key names from more central locations
  /// without requiring dependency on those locations.
  /// </summary>
  public interface IKeyProvider
  {
    /// <summary>
    /// Gives the content path key.
    /// </summary>
    string GetContentPath();
    /// <summary>
    /// Gives the key that says how localization is loaded.
    /// </summary>
    string GetLocalizationLoadMethod();
  }
}
