/*
 * Runs the deck editor's large-card overlay. The player steps through archetype stacks, picks a
 * rarity, adds the selected card to the current deck or removes it, and can open a purchase popup.
 * Initialize must run first: it stores the deck, registers the deck panel and collection drawer as
 * the two adjacent-card providers, and builds the purchase evaluator that every refresh consults.
 * Setup then picks the provider that matches where the card was tapped and hands the stack to the
 * base controller, whose SetupForNewArchetype override rebuilds the rarity options, info bars,
 * buttons and purchase UI. The add, remove and purchase handlers all end in
 * UpdateOverlayUIAfterChange, and Update keeps the card camera active only while this overlay is
 * the current one.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CardDatabase.DataAccess;
using LANNOLIX.Localization;
using static System.Math;

public class AddCardOverlayManager : BigCardOverlayController
{
    /// <summary>
    /// Indexed by the CardLocation value: slot 0 (DECK) holds the deck panel and slot 1
    /// (COLLECTION) holds the collection drawer, as filled in by Initialize.
    /// </summary>
    private IAdjacentArchetypeCardStackProvider[] adjacentCardProviders = new IAdjacentArchetypeCardStackProvider[2];

    [SerializeField] private LocText rarityCountText;
    [SerializeField] private LocText rarityCountLabel;
    [SerializeField] private LocText cardsAmountInDeckText;
    [SerializeField] private RarityDrawerParts rarityDrawerParts;
    [SerializeField] private HUBEditDeckController deckEditor;

    [SerializeField] private Button removeButton;
    [SerializeField] private Button addButton;
    [SerializeField] private AddCardPurchaseParts addCardPurchaseParts;
    [SerializeField] private CardPurchasePopupParts cardPurchasePopup;
    [SerializeField] private AnimatedSetActive uncraftableIndicator;
    [SerializeField] private Camera cardCamera;

    /// <summary>
    /// Order matters here, because Setup casts the value to an index into adjacentCardProviders, so
    /// DECK must stay 0 and COLLECTION must stay 1.
    /// </summary>
    public enum CardLocation
    {
        DECK,
        COLLECTION
    }

    private PopulateCollectionDrawer collectionDrawer;
    private DataRowDeck currDeck;
    /// <summary>
    /// Records where the overlay was opened from. PickNextSelectedCard uses it to decide whether
    /// removing the last copy moves on to the next archetype.
    /// </summary>
    private CardLocation cardOpenSourceLocation;

    private CardPurchaseEvaluator purchaseEvaluator;

    public void Initialize(DataRowDeck deck, ModifiedDeckPanel deckPanel, PopulateCollectionDrawer collection)
    {
        currDeck = deck;

        collectionDrawer = collection;

        adjacentCardProviders[0] = deckPanel;
        adjacentCardProviders[1] = collectionDrawer;

        // Purchase limits come from the dust manager and from a named-card provider. The
        // named-card provider gets GetCurrentFormat as a delegate, so it reads the format in force
        // at each evaluation, not the format at initialization.
        purchaseEvaluator = new CardPurchaseEvaluator(
            new CommerceServiceTraderCurrencyExchangeValueProvider(),
            new ICardCollectionLimitProvider[]
            {
                new DustManagerCollectionLimitProvider(),
                new NamedCardCollectionLimitProvider(GetCurrentFormat)
            });

        // Called once the deck, providers and evaluator are assigned, because the Setup and
        // refresh methods below all read them.
        Initialize();
    }

    private string GetCurrentFormat()
    {
        return ManagerSingleton<DeckValidationManager>.instance.CurrentFormat;
    }

    public void Setup(ArchetypeDBCards archetypeStack, CardLocation tappedCardLocation)
    {
        cardOpenSourceLocation = tappedCardLocation;

        // set adjacent to the provider we clicked from
        int adjProviderIndex = (int)tappedCardLocation;
        // Guards the cast: an enum value with no matching slot leaves the previous adjacent
        // provider in place.
        if (adjProviderIndex < adjacentCardProviders.Length)
            SetAdjacentProvider(adjacentCardProviders[adjProviderIndex]);

        // The stack is completed with AddMissingArchetypes before the base Setup displays it.
        archetypeStack.AddMissingArchetypes();
        Setup(archetypeStack);
    }

    protected override void SetupForNewArchetype(ArchetypeDBCards archetypeStack, SlideDirection direction)
    {
        base.SetupForNewArchetype(archetypeStack, direction);

        // The rarity drawer is optional. SelectedAlternateRarity is passed in as the callback for
        // a picked rarity option.
        if (rarityDrawerParts)
        {
            rarityDrawerParts.CreateAndSetupRarityOptions(archetypeStack, SelectedAlternateRarity);
        }

        SetupRarityInfoBar(archetypeStack, selectedCard.CardID);
        SetupNamedCardInfoBar(archetypeStack);
        RefreshAddRemoveButtonInteractability();
        RefreshPurchaseUiElements();

        // When the evaluation allows a purchase, the popup is refreshed for the new card.
        // Otherwise it is hidden, so a popup left over from the previous archetype is not shown
        // for a card that cannot be bought.
        CardPurchaseEvaluator.PurchaseDisallowedReason reasonsToNotPurchase =
            purchaseEvaluator.EvaluatePurchasability(selectedCard);

        if (reasonsToNotPurchase.IndicatesCanPurchase() )
        {
            RefreshPurchasePopup();
        }
        else if (cardPurchasePopup)
        {
            cardPurchasePopup.HidePurchasePopup();
        }
    }

    private void SelectedAlternateRarity(CardDataRow newRarityCard)
    {
        // Card IDs are compared ordinally and ignoring case, so "abc" and "ABC" count as the same
        // card, and picking the rarity already shown does nothing.
        int comparison = string.Compare(newRarityCard.CardID, selectedCard.CardID, StringComparison.OrdinalIgnoreCase);
        bool isAlreadyTheSelectedCard = comparison == 0;

        if (isAlreadyTheSelectedCard)
        {
            // do nothing
        }
        else
        {
            // Shows the chosen rarity's card, then points the purchase popup, the rarity count and
            // the add and remove buttons at it.
            SetupLargeCard(newRarityCard);

            if (cardPurchasePopup)
            {
                cardPurchasePopup.SetPurchaseCard(newRarityCard);
                RefreshPurchaseUiElements();
            }

            SetupRarityInfoBar(selectedStack, selectedCard.CardID);
            RefreshAddRemoveButtonInteractability();
        }
    }

    public void AddClicked()
    {
        // Adds the card through the deck editor, then refreshes the overlay's counts, buttons and
        // purchase UI.
        deckEditor.AddCard(selectedCard, false);
        UpdateOverlayUIAfterChange();
    }

    public void RemoveClicked()
    {
        deckEditor.RemoveCard(selectedCard);
        // The selection is corrected before the refresh, so the info bars and buttons describe the
        // card that is left on screen.
        PickNextSelectedCard();
        UpdateOverlayUIAfterChange();
    }

    /// <summary>
    /// Example: removing the last copy of one rarity while another rarity of the same archetype is
    /// still in the deck switches to the card GetPreferredDisplayCard returns. If no copy of the
    /// archetype remains, an overlay opened from the deck advances to the next archetype, and one
    /// opened from the collection stays where it is.
    /// </summary>
    private void PickNextSelectedCard()
    {
        if (cardOpenSourceLocation == CardLocation.DECK)
        {
            // if no more cards of this type, switch to next type in the list
            if (selectedStack.DeckQuantityForCard(selectedCard) == 0)
            {
                if (selectedStack.TotalDeckQuantity() > 0)
                {
                    //Select first rarity that has > 0 cards in deck
                    SelectedAlternateRarity(selectedStack.GetPreferredDisplayCard(enabledCardsOnly: false /* deck */));
                }
                else
                {
                    // Nothing of this archetype is left in the deck, so the overlay moves to the
                    // next archetype with NextClicked.
                    NextClicked();
                }
            }
        }
        else if (cardOpenSourceLocation == CardLocation.COLLECTION)
        {
            // Same check as for the deck, but with no fallback: when no copy is left in the deck,
            // the archetype stays on screen.
            if (selectedStack.DeckQuantityForCard(selectedCard) == 0)
            {
                if(selectedStack.TotalDeckQuantity() > 0)
                {
                    //Select first rarity that has > 0 cards in deck
                    SelectedAlternateRarity(selectedStack.GetPreferredDisplayCard(enabledCardsOnly: false /* deck */));
                }
            }
        }
    }

    public void CloseAddCardOverlay()
    {
        ManagerSingleton<OverlayManager>.instance.CloseOverlay();
    }

    /// <summary>
    /// Both SetupLargeCard overrides let the base show the card first. They then queue a
    /// CardInspectedEvent for telemetry with the English name, the image bundle and the
    /// MeshRenderer found under centerCardGraphicLoader. This overload takes the image from the
    /// stack's preferred display card.
    /// </summary>
    protected override void SetupLargeCard(ArchetypeDBCards archetypeStack, SlideDirection direction = SlideDirection.STAY)
    {
        base.SetupLargeCard(archetypeStack, direction);

        CardInspectedEvent e = new CardInspectedEvent(
            archetypeStack.EnglishCardName(),
            archetypeStack.GetPreferredDisplayCard().GetImageAssetBundleName(),
            CardInspectedEvent.FromLocation.AddCardOverlay,
            centerCardGraphicLoader.GetComponentInChildren<MeshRenderer>());

        ManagerSingleton<TelemetryManagerWrapper>.instance.AddToQueue(e);
    }

    /// <summary>
    /// Sends the same telemetry for one specific rarity card; SelectedAlternateRarity reaches the
    /// overlay through this overload.
    /// </summary>
    protected override void SetupLargeCard(CardDataRow card)
    {
        base.SetupLargeCard(card);

        CardInspectedEvent e = new CardInspectedEvent(
            card.EnglishCardName,
            card.GetImageAssetBundleName(),
            CardInspectedEvent.FromLocation.AddCardOverlay,
            centerCardGraphicLoader.GetComponentInChildren<MeshRenderer>());

        ManagerSingleton<TelemetryManagerWrapper>.instance.AddToQueue(e);
    }

    private void UpdateOverlayUIAfterChange()
    {
        // The info bars are rebuilt only while the stack still has cards. The buttons, purchase UI
        // and rarity list quantities are refreshed in every case.
        if (selectedStack.HasCards)
        {
            SetupRarityInfoBar(selectedStack, selectedCard.CardID);
            SetupNamedCardInfoBar(selectedStack);
        }

        RefreshAddRemoveButtonInteractability();
        RefreshPurchaseUiElements();

        if (rarityDrawerParts)
        {
            rarityDrawerParts.UpdateRarityListQuantities();
        }
    }

    public void UpdateDisplaysAfterCardPurchased()
    {
        // The deck editor's own views are refreshed first, then the overlay's counts and buttons.
        if (deckEditor)
        {
            deckEditor.UpdateEditDeckUIAfterChange(newCardToSelect: "", saveModifications: false);
        }

        UpdateOverlayUIAfterChange();
    }

    private void SetupNamedCardInfoBar(ArchetypeDBCards archetypeStack)
    {
        if (!cardsAmountInDeckText) return;

        // Schema-format cards show only the archetype's total in-deck count. Other cards show that
        // total next to the evaluator's purchase limit, for example 2 in the deck and a limit of 3
        // as both numbers in the "global_number_stat" text.
        if (selectedStack.Cards.Any() && selectedCard.CardFormat().HasFlag(FormatFlags.SCHEMA))
        {
            cardsAmountInDeckText.SetTextByIDFormat("global_number", archetypeStack.TotalDeckQuantity());
        }
        else
        {
            cardsAmountInDeckText.SetTextByIDFormat("global_number_stat", archetypeStack.TotalDeckQuantity(), purchaseEvaluator.CalculateCardPurchaseLimit(selectedCard));
        }
    }

    private void SetupRarityInfoBar(ArchetypeDBCards archetypeStack, string selectedCardId)
    {
        // A negative value is shown as its absolute value with the unowned label. For example, -2
        // shows 2 with "ui_filters_unowned_cards", and 3 shows 3 with "rarity_available".
        int rarityStackQuantity = archetypeStack.RelativeDeckQuantityForSpecificCard(selectedCardId);

        if (rarityCountText)
        {
            rarityCountText.SetTextByIDFormat(rarityCountText.startResourceId, rarityStackQuantity < 0 ? Abs(rarityStackQuantity) : rarityStackQuantity);
        }

        if (rarityCountLabel)
        {
            rarityCountLabel.SetTextByID(rarityStackQuantity < 0 ? "ui_filters_unowned_cards" : "rarity_available");
        }
    }

    private void RefreshAddRemoveButtonInteractability()
    {
        // Remove depends on the archetype's total in the deck, so it stays usable while any rarity
        // of the card is in the deck. Add is decided by the deck's own rules for the current
        // format.
        removeButton.interactable = selectedStack.TotalDeckQuantity() > 0;
        addButton.interactable = currDeck.CanAddCard(selectedCard, GetCurrentFormat());
    }

    private void RefreshPurchaseUiElements()
    {
        // Without purchase parts, the uncraftable indicator below is not updated either.
        if (!addCardPurchaseParts)
            return;

        CardPurchaseEvaluator.PurchaseDisallowedReason reasonsToNotPurchase =
            purchaseEvaluator.EvaluatePurchasability(selectedCard);
        bool anywayToPurchase = reasonsToNotPurchase.IndicatesCanPurchase();

        addCardPurchaseParts.gameObject.SetActive(anywayToPurchase);

        uncraftableIndicator.SetActiveState(
            reasonsToNotPurchase.HasFlag(CardPurchaseEvaluator.PurchaseDisallowedReason.FLAGGED_AS_UNCRAFTABLE));

        if (anywayToPurchase)
        {
            // Uses the same negative-quantity rule as the rarity bar: the purchase button gets its
            // unowned styling when the relative quantity is below zero.
            addCardPurchaseParts.Setup(selectedStack.RelativeDeckQuantityForSpecificCard(selectedCard.CardID) < 0);
        }
    }

    public void PurchaseCardButtonActions()
    {
        if (!cardPurchasePopup)
            return;

        RefreshPurchasePopup();
        cardPurchasePopup.ShowPurchasePopup();
    }

    private void RefreshPurchasePopup()
    {
        if (!cardPurchasePopup)
            return;

        int numberToPurchase = CardPurchaseEvaluator.CalculateNumberToPurchase(selectedStack, selectedCard.CardID);
        int purchaseCardLimit = purchaseEvaluator.CalculateCardPurchaseLimit(selectedCard);

        // Clamped to the limit. For example, if CalculateNumberToPurchase gives 3 and the limit is
        // 2, the popup offers 2.
        numberToPurchase = Min(purchaseCardLimit, numberToPurchase);

        cardPurchasePopup.SetPurchaseCard(selectedCard);

        cardPurchasePopup.Setup(numberToPurchase, selectedCard.OwnedQuantity, purchaseCardLimit);
    }

    // needed to have an easy visual inspection tool for giving owner this cameras value.
    public void Update()
    {
        UpdateCardCameraVisibility();
    }

    // To make debugging camera layer issues easier disable camera when overlay isnt active. (This camera isnt on all the time like the deckbuilding one)
    private void UpdateCardCameraVisibility()
    {
        if (!cardCamera)
            return;

        // The camera is wanted only while this component is the OverlayManager's current overlay.
        bool newCameraEnableState = ManagerSingleton<OverlayManager>.instance.currentOverlay == this;

        // SetActive is called only when the state actually differs, so running this every frame
        // does not toggle the camera each frame.
        if (newCameraEnableState && !cardCamera.gameObject.activeSelf)
        {
            cardCamera.gameObject.SetActive(newCameraEnableState);
            return;
        }

        if (!newCameraEnableState && cardCamera.gameObject.activeSelf)
        {
            cardCamera.gameObject.SetActive(newCameraEnableState);
        }
    }
}
