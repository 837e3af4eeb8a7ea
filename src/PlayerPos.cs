/// <summary>
/// PlayerPos provides an enumeration to distinguish locations in which card3Ds can
/// inhabit
/// </summary>
public enum PlayerPos
{
  /// <summary>
  /// NONE means the card is in no location.
  /// </summary>
  NONE,
  STADIUM,
  DECK,
  DISCARD,
  HAND,
  BENCH,
  ACTIVE,
  LOSTZONE,
  PRIZE,
  PENDING,
};
