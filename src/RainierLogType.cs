/// <summary>
/// WARNING -- adding this because of interactions with SoloPvP. The enum indicies come
/// from reading the LogType enum included with the singleton and are in the same order.
/// </summary>
public enum RainierLogType
{
  DEFAULT,
  SERVER,
  INTERACTIONS,
  CARD_MOVEMENT,
  HAND,
  CARD,
  SYSTEM,
  UI,
  RESOURCES,
  TEST,
  AVATAR,
  LOGIN,
  GAMEOBJECT,
  CONFIG,
  DECK,
  AUDIO,
  REQUESTQUEUE,
  PROGRESSION,
  MATCHLOGIC,
  COMMERCE,
  IAP,
  PLATFORM,
  PERFORMANCE,
  INBOX,
  GAME_STATE_CHANGE,
  /// <summary>
  /// The order must match the LogType enum one for one, so add or remove entries in both together.
  /// </summary>
  MATCH_FAILSAFE
};
