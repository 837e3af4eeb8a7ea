// Stands in for the maker's card database library: the deck being edited, over card database rows.
using System;
using System.Linq;
using SharedSDKUtils;
using SharedSDKUtils.DeckValidation;

namespace CardDatabase.DataAccess
{
    public class DataRowDeck
    {
        public DeckInfo Deck { get; }

        public DataRowDeck(DeckInfo deck)
        {
            Deck = deck;
        }

        public int QuantityOf(string cardID) => cardID != null && Deck.cards.TryGetValue(cardID, out var n) ? n : 0;

        public int TotalCards => Deck.cards.Values.Sum();

        public int NamedCardCount(string englishCardName) =>
            Deck.cards.Where(kv => (CardDatabase.Current?.GetCard(kv.Key)?.EnglishCardName ?? kv.Key) == englishCardName).Sum(kv => kv.Value);

        public void AddCard(CardDataRow card)
        {
            Deck.cards[card.CardID] = QuantityOf(card.CardID) + 1;
        }

        public bool RemoveCard(CardDataRow card)
        {
            int n = QuantityOf(card.CardID);
            if (n == 0) return false;
            if (n == 1) Deck.cards.Remove(card.CardID);
            else Deck.cards[card.CardID] = n - 1;
            return true;
        }

        public bool CanAddCard(CardDataRow card, string format)
        {
            if (card == null) return false;
            var rules = RulesFormat.Find(format);
            if (rules == null) return false;
            int size = rules.GetRuleCount(DeckValidationService.SIZE_RULE);
            int maxNamed = rules.GetRuleCount(DeckValidationService.CARD_COUNT_RULE);
            if (size >= 0 && TotalCards >= size) return false;
            if (maxNamed >= 0 && !rules.IsExemptFromCardCount(card) && NamedCardCount(card.EnglishCardName) >= maxNamed) return false;
            try { return rules.IsCardValidForFormat(card); }
            catch (InvalidOperationException) { return false; }
        }

        public void UpdateWorkingDeckValidity()
        {
            Deck.valid = IsValid(DeckFormat.Standard);
            Deck.validExpanded = IsValid(DeckFormat.Expanded);
        }

        private bool IsValid(DeckFormat format)
        {
            var rules = RulesFormat.Find(format.ToString());
            if (rules == null) return false;
            try { return DeckValidationService.ValidateDeckIgnoreUnowned(rules, Deck, CardDatabase.Current, null).entries.Length == 0; }
            catch (InvalidOperationException) { return false; }
        }
    }
}
