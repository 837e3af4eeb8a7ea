/// <summary>
/// Refers to entity of local player or opponent
/// </summary>
public enum PlayerID
{
  /// <summary>
  /// UNKNOWN uses -1 so that LOCAL and OPPONENT can be used as indexes 0 and 1.
  /// </summary>
  UNKNOWN = -1,
  LOCAL = 0,
  OPPONENT = 1,
};
