using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handles shop pages for mock manager mode
/// </summary>
public class MockShopDataController : IShopDataController
{
    public List<ShopPageData> LiveShopPages { get; }

    public IEnumerator Initialize()
    {
        // LiveShopPages is never set here, so it stays null in mock mode.
        yield break;
    }
}
