/*
 * Holds no item sets: a request leaves ItemSets as an empty dictionary and finishes at once, and
 * lookups fail.
 */
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;

namespace LANNOLIX.ItemSetDatabase
{
    public class KioskItemSetDatabaseController : IItemSetDatabaseController
    {
        public Dictionary<string, ItemSet> ItemSets { get; private set; }
        public IEnumerator RequestItemSetDatabase()
        {
            ItemSets = new Dictionary<string, ItemSet>();
            yield break;
        }

        public bool TryGetItemSet(string id, out ItemSet itemSet)
        {
            // The id is ignored, so this returns false even after a request.
            itemSet = default;
            return false;
        }
    }
}
