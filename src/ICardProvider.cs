using MatchLogic;

/// <summary>
/// Implementors can provide Card3Ds - useful for dependency injection when testing.
/// </summary>
public interface ICardProvider
{
  /// <summary>
  /// The defaults mean no board position and no index; forceRefresh asks for the card to be rebuilt
  /// instead of reused.
  /// </summary>
  Card3D GetCard(string id, BoardPos pos = BoardPos.NONE, int index = -1, bool initBig = true, bool forceRefresh = false);
}
