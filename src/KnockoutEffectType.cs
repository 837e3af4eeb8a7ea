/// <summary>
/// KnockoutEffectType is the type of knockout effect
/// </summary>
public enum KnockoutEffectType
{
  /// <summary>
  /// Idle knockout effect
  /// </summary>
  KO_Idle = 0, 
  /// <summary>
  /// Motion knockout effect
  /// </summary>
  KO_Motion = 1,
}
