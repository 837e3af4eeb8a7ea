using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using LANNOLIX.ItemSetDatabase;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Inbox;
using LANNOLIX.Logging;
using UnityEngine;



/// <summary>
/// Class that manages the item set database.
/// </summary>
public class ItemSetDatabaseManager : ManagerSingleton<ItemSetDatabaseManager>
{
    private IItemSetDatabaseController _itemSetDatabaseController;
    public override List<System.Type> Dependencies => new List<System.Type> {
        typeof(ConfigManager),
        typeof(DebugManager)
    };

    /// <summary>
    /// Accessor for the item sets
    /// </summary>
    public Dictionary<string, ItemSet> ItemSets => _itemSetDatabaseController.ItemSets;

    protected override IEnumerator Initialize()
    {
        _itemSetDatabaseController = ItemSetDatabaseControllerFactory.Create(this);
        if (DebugManager.instance)
            DebugManager.instance.AddManagerModeDebugDropdown<ManagerMode.Option>(this);
        // Initialization does not finish until the database request completes, so managers that
        // depend on this one see loaded sets.
        yield return _itemSetDatabaseController.RequestItemSetDatabase();
    }
    
    /// <summary>
    /// Tries to return the Item Set with the given id.
    /// </summary>
    public bool TryGetItemSet(string id, out ItemSet itemSet)
    {
        // Throws a NullReferenceException if called before Initialize.
        return _itemSetDatabaseController.TryGetItemSet(id, out itemSet);
    }
}
