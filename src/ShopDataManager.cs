using System;
using System.Collections;
using System.Collections.Generic;
using SharedLogicUtils.DebugTools;
using UnityEngine;

/// <summary>
/// Main manager class for shop functionality. Uses ManagerSingleton and a data controller to handle operations.
/// </summary>
public class ShopDataManager : ManagerSingleton<ShopDataManager>
{
    private IShopDataController _shopDataController;

    public List<ShopPageData> LiveShopPages => _shopDataController.LiveShopPages; 

    /// <summary>
    /// ConfigManager must be ready before the default controller fetches documents.
    /// </summary>
    public override List<Type> Dependencies => new List<Type> { typeof(ConfigManager), typeof(DebugManager) };

    #region Init

    /// <summary>
    /// Initializes ShopDataManager instance
    /// </summary>
    protected override IEnumerator Initialize()
    {
        // The controller is picked at init time, so LiveShopPages must not be read before this
        // runs.
        _shopDataController = ShopDataControllerFactory.Create(this);

        if (DebugManager.instance)
        {
            // The debug dropdown is optional; without a DebugManager the mode simply cannot be
            // switched at runtime.
            DebugManager.instance.AddManagerModeDebugDropdown<ManagerMode.Option>(this);
        }

        // The manager's initialization finishes only after the controller has loaded every page.
        yield return _shopDataController.Initialize();
    }

    #endregion
}
