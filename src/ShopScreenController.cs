using System.Collections.Generic;
using RainierClientSDK.Inventory;
using UnityEngine;

/// <summary>
/// The shop screen; it shows the cards the player owns.
/// </summary>
public class ShopScreenController : MonoBehaviour
{
    public Dictionary<string, int> cardCollection { get; private set; } = new Dictionary<string, int>();

    public void UpdateCardCollection()
    {
        var owned = new Dictionary<string, int>();
        InventoryService.GetCachedOwnedCards(ref owned);
        cardCollection = owned;
    }
}
