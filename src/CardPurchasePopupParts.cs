/*
 * SetPurchaseCard records the card and shows it as a thumbnail. Setup records the purchase count
 * and writes both the count and the owned/limit pair through localized formats. Show and Hide
 * toggle the popup's GameObject, and every view field is skipped when unassigned.
 */
using CardDatabase.DataAccess;
using LANNOLIX.Localization;
using UnityEngine;

/// <summary>
/// Popup offering copies of one card for trader currency.
/// </summary>
public class CardPurchasePopupParts : MonoBehaviour
{
    [SerializeField] private CardCountStackParts cardDisplay;
    [SerializeField] private LocText purchaseCountText;
    [SerializeField] private LocText ownedCountText;

    public CardDataRow PurchaseCard { get; private set; }
    public int NumberToPurchase { get; private set; }

    public void SetPurchaseCard(CardDataRow card)
    {
        PurchaseCard = card;
        if (cardDisplay)
        {
            cardDisplay.Setup(card, card.GetImageAssetBundleName(), isThumbnail: true);
        }
    }

    public void Setup(int numberToPurchase, int ownedQuantity, int purchaseLimit)
    {
        NumberToPurchase = numberToPurchase;
        if (purchaseCountText)
        {
            // Reuses the text's own start resource id as the format string, filling in the count.
            purchaseCountText.SetTextByIDFormat(purchaseCountText.startResourceId, numberToPurchase);
        }
        if (ownedCountText)
        {
            // Example: owned 2 and limit 4 fill global_number_stat with 2 and 4.
            ownedCountText.SetTextByIDFormat("global_number_stat", ownedQuantity, purchaseLimit);
        }
    }

    public void ShowPurchasePopup()
    {
        gameObject.SetActive(true);
    }

    public void HidePurchasePopup()
    {
        gameObject.SetActive(false);
    }
}
