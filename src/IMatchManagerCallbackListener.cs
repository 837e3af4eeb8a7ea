/// <summary>
/// Implementors of this interface can chose to be notified when new MatchManager instances
/// are instantiated.
/// </summary>
public interface IMatchManagerCallbackListener
{
  /// <summary>
  /// Called once for each new MatchManager so listeners can hook into it.
  /// </summary>
  void RegisterCallbacks(MatchManager matchManager);
}
