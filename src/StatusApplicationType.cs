/// <summary>
/// Types of statuses that may be applied to the game
/// </summary>
public enum StatusApplicationType
{
  /// <summary>
  /// A status like Confused, Paralyzed or Burned which has stacking rules and can be applied/removed several times, modified by other cards and abilities
  /// </summary>
  Apply,
  /// <summary>
  /// A status like Poisoned, which inflicts damage after turns, also subject to stacking rules and modification by cards and abilities
  /// </summary>
  Damage,
  /// <summary>
  /// A status like Retreat Locked, Cannot Attack, Cannot use Abilities, etc. which can be removed and re-applied with card actions and abilities
  /// </summary>
  Remove
}
