/// <summary>
/// In the game, we change the bar background when there's a game state that changes the color of the background images
/// </summary>
public enum MessageBarBgState
{
  OpponentRed,
  PlayerBlue,
  /// <summary>
  /// NumStates is the count of states, not a state, and must stay last.
  /// </summary>
  NumStates
}
