using CardDatabase.DataAccess;
using SharedSDKUtils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The deck editor screen: the working deck, its deck panel, the collection drawer and the big card overlay.
/// </summary>
public class HUBEditDeckController : MonoBehaviour
{
    public static bool IsEditorDragging;

    [SerializeField] private ModifiedDeckPanel deckPanel;
    [SerializeField] private PopulateCollectionDrawer collectionDrawer;
    [SerializeField] private AddCardOverlayManager addCardOverlay;
    [SerializeField] private ScrollRect collectionScroll;

    public DataRowDeck WorkingDeck { get; private set; }

    public void EditDeck(DeckInfo deck)
    {
        WorkingDeck = new DataRowDeck(deck);
        collectionDrawer.Populate(WorkingDeck);
        if (addCardOverlay)
        {
            addCardOverlay.Initialize(WorkingDeck, deckPanel, collectionDrawer);
        }
        UpdateEditDeckUIAfterChange(newCardToSelect: "", saveModifications: false);
    }

    public void EnableCollectionScroll(bool isEnabled)
    {
        if (collectionScroll)
        {
            collectionScroll.enabled = isEnabled;
        }
    }

    public void AddCard(CardDataRow card, bool selectAddedCard)
    {
        WorkingDeck.AddCard(card);
        UpdateEditDeckUIAfterChange(selectAddedCard ? card.CardID : "", saveModifications: true);
    }

    public void RemoveCard(CardDataRow card)
    {
        WorkingDeck.RemoveCard(card);
        UpdateEditDeckUIAfterChange(newCardToSelect: "", saveModifications: true);
    }

    /// <summary>
    /// Redraws the deck panel; a save also revalidates the deck and puts it into the inventory.
    /// </summary>
    public void UpdateEditDeckUIAfterChange(string newCardToSelect, bool saveModifications)
    {
        deckPanel.Refresh(WorkingDeck, newCardToSelect);
        if (saveModifications)
        {
            WorkingDeck.UpdateWorkingDeckValidity();
            ManagerSingleton<PlayerInventoryManager>.instance.UpdateDeckInInventory(WorkingDeck.Deck);
        }
    }
}
