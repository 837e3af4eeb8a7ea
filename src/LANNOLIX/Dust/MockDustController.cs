/*
 * Dust controller for Mock mode. Each member throws NotImplementedException, and Initialize has no
 * yield, so it throws when called.
 */
using System;
using System.Collections;

namespace LANNOLIX.Dust
{
    public class MockDustController : IDustController
    {
        public IEnumerator Initialize()
        {
            throw new NotImplementedException();
        }

        public int GetMaxCountForCard(string cardID)
        {
            throw new NotImplementedException();
        }
    }
}
