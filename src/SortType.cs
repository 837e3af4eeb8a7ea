//possible sort types of cards
public enum SortType
{
  /// <summary>
  /// The order in which cards are sorted.
  /// </summary>
  Owned,
  Unowned,
  Newest,
  Oldest
}
