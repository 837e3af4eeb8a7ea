/// <summary>
/// Allows an object to determine if and how a card can be traded into a classic currency
/// </summary>
public interface ITraderCurrencyExchangeValueProvider
{
  /// <summary>
  /// A null result means no exchange value is defined for the card, which is not the same as zero.
  /// </summary>
  int? GetTraderCurrencyExchangeValue(string cardID);
  bool DoesCardHaveNonzeroExchangeValueDefined(string cardID);
}
