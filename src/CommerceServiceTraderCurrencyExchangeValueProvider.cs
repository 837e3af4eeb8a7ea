/*
 * Reads a card's trader currency exchange value from Commerce, or returns null when none is
 * defined. A value defined as zero counts as no nonzero value.
 */
using RainierClientSDK.source.Commerce;

public class CommerceServiceTraderCurrencyExchangeValueProvider : ITraderCurrencyExchangeValueProvider
{
    public int? GetTraderCurrencyExchangeValue(string cardID)
    {
        return Commerce.TryGetTraderCurrencyExchangeValue(cardID, out int value) ? value : (int?)null;
    }

    public bool DoesCardHaveNonzeroExchangeValueDefined(string cardID)
    {
        return GetTraderCurrencyExchangeValue(cardID) is int value && value != 0;
    }
}
