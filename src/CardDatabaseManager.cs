using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CardDatabase.DataAccess;

/// <summary>
/// Loads the card rows of the config documents named in cardDbConfigDocs into the client card database.
/// </summary>
public class CardDatabaseManager : ManagerSingleton<CardDatabaseManager>
{
    private const string CARDS_KEY = "cards";

    public string[] cardDbConfigDocs = { "card-database_0.0" };

    public bool cardDatabaseInitialized { get; private set; }

    public CardDatabase.DataAccess.CardDatabase cardDatabase { get; private set; }

    public override List<System.Type> Dependencies => new List<System.Type> { typeof(ConfigManager) };

    protected override IEnumerator Initialize()
    {
        var cards = new List<CardDataRow>();
        foreach (string docId in cardDbConfigDocs)
        {
            var cardsTask = ConfigManager.GetValueAsync<List<CardDataRow>>(docId, CARDS_KEY, response => { });
            yield return cardsTask.AsIEnumerator();

            // A document that fails to load adds no cards; the others still load.
            if (cardsTask.IsFaulted || cardsTask.Result == null) continue;
            cards.AddRange(cardsTask.Result);
        }

        cardDatabase = new CardDatabase.DataAccess.CardDatabase(cards);
        cardDatabaseInitialized = true;
    }

    public CardDataRow TryGetCardFromDatabase(string cardID)
    {
        return cardDatabase?.GetCard(cardID);
    }

    public async Task<IEnumerable<CardDataRow>> SelectAsync(string filter, bool includeUnowned)
    {
        return cardDatabase.Select(filter).Where(card => includeUnowned || card.OwnedQuantity > 0).ToList();
    }
}
