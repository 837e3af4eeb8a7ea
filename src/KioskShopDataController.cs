/*
 * Kiosk mode loads no shop pages. Initialize only sets LiveShopPages to an empty list and ends at
 * once, so readers after initialization see no pages rather than null.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharedLogicUtils.Config.Controllers;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using UnityEngine;

/// <summary>
/// Handles shop data for the kiosk manager mode
/// </summary>
public class KioskShopDataController : IShopDataController
{
    public List<ShopPageData> LiveShopPages { get; private set; }

    public IEnumerator Initialize()
    {
        LiveShopPages = new List<ShopPageData>();

        yield break;
    }
}
