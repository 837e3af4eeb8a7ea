/// <summary>
/// Describes the available transition types
/// </summary>
public enum TransitionType
{
  /// <summary>
  /// None means switching with no effect.
  /// </summary>
  None,
  FadeInOut,
  Wipe
}
