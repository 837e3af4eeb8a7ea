/*
 * Button handler that tells the shared collection drawer that the sorting or filter options have
 * changed.
 */
using UnityEngine;

public class ApplySortingAndFilterOptionsActions : MonoBehaviour
{
    public void Apply()
    {
        MonoSingleton<PopulateCollectionDrawer>.instance.OnSortingChanged();
    }
}
