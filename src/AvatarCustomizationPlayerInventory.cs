using System.Collections.Generic;
using RainierClientSDK.Inventory;

/// <summary>
/// The player's owned avatar items and deck customizations, read from the inventory service cache.
/// </summary>
public class AvatarCustomizationPlayerInventory
{
    public Dictionary<string, int> OwnedOutfitItems { get; private set; } = new Dictionary<string, int>();
    public Dictionary<string, int> OwnedDeckCustomizations { get; private set; } = new Dictionary<string, int>();

    public void Initialize()
    {
        var outfitItems = OwnedOutfitItems;
        InventoryService.GetCachedOwnedOutfitItems(ref outfitItems);
        var customizations = OwnedDeckCustomizations;
        InventoryService.GetCachedDeckCustomizations(ref customizations);
    }
}
