/// <summary>
/// Describes the phases of a transition
/// </summary>
internal enum TransitionState
{
  /// <summary>
  /// None means no transition is running.
  /// </summary>
  None,
  Intro,
  Active,
  Outro
}
