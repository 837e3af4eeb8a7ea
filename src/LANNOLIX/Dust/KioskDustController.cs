/*
 * Kiosk dust controller: it loads nothing, and every card reports a fixed maximum of 4.
 */
using System.Collections;

namespace LANNOLIX.Dust
{
    public class KioskDustController : IDustController
    {
        public IEnumerator Initialize()
        {
            yield break;
        }

        public int GetMaxCountForCard(string cardID)
        {
            return 4; // MMT Max count
        }
    }
}
