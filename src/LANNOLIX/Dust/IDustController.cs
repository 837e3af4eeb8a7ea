using System.Collections;

namespace LANNOLIX.Dust
{
  /// <summary>
  /// Call Initialize before GetMaxCountForCard, since that method reads the server values
  /// Initialize stores.
  /// </summary>
  public interface IDustController
  {
    //Request the list of card dust values for all possible cards in the game from the server and store them in a local dictionary.
    IEnumerator Initialize();
    //The max count for a card dust value as defined by the server.
    int GetMaxCountForCard(string cardID);
  }
}
