using CardDatabase.DataAccess;

/// <summary>
/// The most copies of a card the dust table lets a collection keep (-1 when the table does not list it).
/// </summary>
public class DustManagerCollectionLimitProvider : ICardCollectionLimitProvider
{
    public int GetPurchaseLimitForCard(ICardDataRow cardData)
    {
        return ManagerSingleton<DustManager>.instance.GetMaxCountForCard(cardData.CardID);
    }
}
