using SharedLogicUtils.source.DataTypes;
using System.Collections;
using System.Collections.Generic;

namespace LANNOLIX.ItemSetDatabase
{
  /// <summary>
  /// Fill ItemSets with RequestItemSetDatabase before calling TryGetItemSet.
  /// </summary>
  public interface IItemSetDatabaseController
  {
    //The list of ItemSets, associating shared ID to package of items, as defined by the server.
    Dictionary<string, ItemSet> ItemSets { get; }

    //Request the list of ItemSets from the server and store them in a local dictionary.
    IEnumerator RequestItemSetDatabase();

    //Attempts to get an ItemSet from the ItemSets list; returns whether the ID was found.
    bool TryGetItemSet(string id, out ItemSet itemSet);
  }
}
