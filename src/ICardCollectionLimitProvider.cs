using CardDatabase.DataAccess;

/// <summary>
/// Implementors can provide the purchase limit for 
/// a specific card.
/// </summary>
public interface ICardCollectionLimitProvider
{
    /// <summary>
    /// The result caps how many copies of this card can be bought, so a collection cannot exceed
    /// it.
    /// </summary>
    int GetPurchaseLimitForCard(ICardDataRow cardData);
}
