/// <summary>
/// Defines an interface for the implementation of a display given a system and rendering resolution.
///   Allows for a custom handling of how the screen will scale during full screen for different
///   platforms.
/// </summary>
public interface IDisplay
{
  /// <summary>
  /// The width the engine "thinks" our resolution is.
  /// </summary>
  int systemWidth { get; }

  /// <summary>
  /// The height the engine "thinks" our resolution is.
  /// </summary>
  int systemHeight { get; }

  /// <summary>
  /// The rendering resolution used by the scalers.
  /// </summary>
  int renderingWidth { get; }

  /// <summary>
  /// the rendering resolution used by the scalers.
  /// </summary>
  int renderingHeight { get; }
}
