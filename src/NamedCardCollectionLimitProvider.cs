using System;
using CardDatabase.DataAccess;

/// <summary>
/// The most copies of one named card a deck of the current format may hold (-1 for an unknown format).
/// </summary>
public class NamedCardCollectionLimitProvider : ICardCollectionLimitProvider
{
    private readonly Func<string> getCurrentFormat;

    public NamedCardCollectionLimitProvider(Func<string> getCurrentFormat)
    {
        this.getCurrentFormat = getCurrentFormat;
    }

    public int GetPurchaseLimitForCard(ICardDataRow cardData)
    {
        return ManagerSingleton<DeckValidationManager>.instance.GetMaxNamedCardCount(getCurrentFormat());
    }
}
