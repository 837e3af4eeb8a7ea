using System;
using CardDatabase.DataAccess;

/// <summary>
/// Decides whether a card can be bought with trader currency and how many copies.
/// </summary>
public class CardPurchaseEvaluator
{
    [Flags]
    public enum PurchaseDisallowedReason
    {
        NONE = 0,
        NO_EXCHANGE_VALUE = 1,
        FLAGGED_AS_UNCRAFTABLE = 2,
        AT_PURCHASE_LIMIT = 4
    }

    private readonly ITraderCurrencyExchangeValueProvider exchangeValueProvider;
    private readonly ICardCollectionLimitProvider[] limitProviders;

    public CardPurchaseEvaluator(ITraderCurrencyExchangeValueProvider exchangeValueProvider, ICardCollectionLimitProvider[] limitProviders)
    {
        this.exchangeValueProvider = exchangeValueProvider;
        this.limitProviders = limitProviders;
    }

    /// <summary>
    /// A card without an exchange value cannot be bought; one whose value is defined as zero is flagged uncraftable.
    /// </summary>
    public PurchaseDisallowedReason EvaluatePurchasability(CardDataRow card)
    {
        PurchaseDisallowedReason reasons = PurchaseDisallowedReason.NONE;
        if (exchangeValueProvider.GetTraderCurrencyExchangeValue(card.CardID) == null)
            reasons |= PurchaseDisallowedReason.NO_EXCHANGE_VALUE;
        else if (!exchangeValueProvider.DoesCardHaveNonzeroExchangeValueDefined(card.CardID))
            reasons |= PurchaseDisallowedReason.FLAGGED_AS_UNCRAFTABLE;

        if (card.OwnedQuantity >= CalculateCardPurchaseLimit(card))
            reasons |= PurchaseDisallowedReason.AT_PURCHASE_LIMIT;
        return reasons;
    }

    /// <summary>
    /// The lowest limit any provider knows (negative means unknown); 0 when none knows one.
    /// </summary>
    public int CalculateCardPurchaseLimit(ICardDataRow card)
    {
        int limit = -1;
        foreach (ICardCollectionLimitProvider provider in limitProviders)
        {
            int providerLimit = provider.GetPurchaseLimitForCard(card);
            if (providerLimit >= 0 && (limit < 0 || providerLimit < limit))
                limit = providerLimit;
        }
        return Math.Max(limit, 0);
    }

    /// <summary>
    /// The copies of the card in the deck that the player does not own, at least one.
    /// </summary>
    public static int CalculateNumberToPurchase(ArchetypeDBCards archetypeStack, string cardID)
    {
        return Math.Max(1, -archetypeStack.RelativeDeckQuantityForSpecificCard(cardID));
    }
}
