/// <summary>
/// Implementors of this interface can provider Card3Ds that are only visible to a private viewer like the confidential cards
/// in the Summoner-To-Summoner Challenge.
/// </summary>
public interface IPrivateCardProvider
{
  /// <summary>
  /// Indexes count through the cards that only the private viewer can see.
  /// </summary>
  Card3D GetPrivateCardAtIndex(int privateCardIndex);
  Card3D GetFirstPrivateCard();
}
