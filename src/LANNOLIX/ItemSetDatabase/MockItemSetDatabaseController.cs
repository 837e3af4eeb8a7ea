/*
 * Every member except ItemSets throws NotImplementedException. ItemSets has no setter and is never
 * assigned, so it reads null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;

namespace LANNOLIX.ItemSetDatabase
{
    public class MockItemSetDatabaseController : IItemSetDatabaseController
    {
        public Dictionary<string, ItemSet> ItemSets { get; }

        /// <summary>
        /// Because this is an iterator, it throws only when the coroutine is first advanced, not
        /// when it is called.
        /// </summary>
        public IEnumerator RequestItemSetDatabase()
        {
            throw new NotImplementedException();
        }

        public bool TryGetItemSet(string id, out ItemSet itemSet)
        {
            throw new NotImplementedException();
        }
    }
}
