// Stands in for the maker's card database library: the rarities (rows) of one card archetype, counted against the deck being edited.
using System.Collections.Generic;
using System.Linq;

namespace CardDatabase.DataAccess
{
    public class ArchetypeDBCards
    {
        public int ArchetypeID { get; }
        public List<CardDataRow> Cards { get; } = new List<CardDataRow>();
        public DataRowDeck Deck { get; }

        public ArchetypeDBCards(IGrouping<int, CardDataRow> archetype, DataRowDeck deck)
        {
            ArchetypeID = archetype.Key;
            Cards.AddRange(archetype);
            Deck = deck;
        }

        public bool HasCards => Cards.Count > 0;

        public string EnglishCardName() => Cards.Count > 0 ? Cards[0].EnglishCardName : null;

        public void AddMissingArchetypes()
        {
            var db = CardDatabase.Current;
            if (db == null) return;
            foreach (var card in db.GetArchetype(ArchetypeID))
                if (!Cards.Contains(card)) Cards.Add(card);
        }

        public int DeckQuantityForCard(CardDataRow card) => Deck?.QuantityOf(card?.CardID) ?? 0;

        public int TotalDeckQuantity() => Cards.Sum(DeckQuantityForCard);

        // Owned copies not in the deck; negative when the deck holds unowned copies.
        public int RelativeDeckQuantityForSpecificCard(string cardID)
        {
            var card = Cards.Find(c => c.CardID == cardID);
            return card == null ? 0 : card.OwnedQuantity - DeckQuantityForCard(card);
        }

        public CardDataRow GetPreferredDisplayCard(bool enabledCardsOnly = true)
        {
            var preferred = enabledCardsOnly
                ? Cards.Find(c => c.OwnedQuantity - DeckQuantityForCard(c) > 0)
                : Cards.Find(c => DeckQuantityForCard(c) > 0);
            return preferred ?? (Cards.Count > 0 ? Cards[0] : null);
        }
    }
}
