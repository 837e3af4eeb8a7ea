// Stands in for the maker's shared SDK utilities: checks a deck against a format's rules (one error entry per broken rule).
using System.Collections.Generic;
using System.Linq;
using CardDatabase.DataAccess;
using SharedLogicUtils.Config.Controllers;

namespace SharedSDKUtils.DeckValidation
{
    public static class DeckValidationService
    {
        public const string SIZE_RULE = "size_rule";
        public const string CARD_COUNT_RULE = "card_count_rule";
        public const string UNOWNED_RULE = "unowned_cards_rule";
        public const string FORMAT_RULE = "format_cards_rule";

        public struct DeckValidPackage
        {
            public DeckErrorEntry[] entries;
        }

        public struct DeckErrorEntry
        {
            public string ruleLocID;
            public int count;
            public string[] cardIDs;
        }

        public static DeckValidPackage ValidateDeck(RulesFormat rules, Dictionary<string, int> ownedCards, DeckInfo deck, CardDatabase.DataAccess.CardDatabase cardDatabase, ConfigLoader loader) =>
            Validate(rules, ownedCards, deck, cardDatabase);

        public static DeckValidPackage ValidateDeckIgnoreUnowned(RulesFormat rules, DeckInfo deck, CardDatabase.DataAccess.CardDatabase cardDatabase, ConfigLoader loader) =>
            Validate(rules, null, deck, cardDatabase);

        private static DeckValidPackage Validate(RulesFormat rules, Dictionary<string, int> ownedCards, DeckInfo deck, CardDatabase.DataAccess.CardDatabase cardDatabase)
        {
            var errors = new List<DeckErrorEntry>();
            var cards = deck.cards ?? new Dictionary<string, int>();

            int size = rules.GetRuleCount(SIZE_RULE);
            int total = cards.Values.Sum();
            if (size >= 0 && total != size)
                errors.Add(new DeckErrorEntry { ruleLocID = SIZE_RULE, count = total, cardIDs = new string[0] });

            int maxNamed = rules.GetRuleCount(CARD_COUNT_RULE);
            if (maxNamed >= 0)
            {
                var overLimit = cards.Where(kv => !rules.IsExemptFromCardCount(cardDatabase?.GetCard(kv.Key)))
                    .GroupBy(kv => cardDatabase?.GetCard(kv.Key)?.EnglishCardName ?? kv.Key)
                    .Where(g => g.Sum(kv => kv.Value) > maxNamed).SelectMany(g => g.Select(kv => kv.Key)).ToArray();
                if (overLimit.Length > 0)
                    errors.Add(new DeckErrorEntry { ruleLocID = CARD_COUNT_RULE, count = maxNamed, cardIDs = overLimit });
            }

            if (ownedCards != null)
            {
                var unowned = cards.Where(kv => kv.Value > (ownedCards.TryGetValue(kv.Key, out var n) ? n : 0)).Select(kv => kv.Key).ToArray();
                if (unowned.Length > 0)
                    errors.Add(new DeckErrorEntry { ruleLocID = UNOWNED_RULE, count = unowned.Length, cardIDs = unowned });
            }

            var invalid = cards.Keys.Where(id =>
            {
                var card = cardDatabase?.GetCard(id);
                return card == null || !rules.IsCardValidForFormat(card);
            }).ToArray();
            if (invalid.Length > 0)
                errors.Add(new DeckErrorEntry { ruleLocID = FORMAT_RULE, count = invalid.Length, cardIDs = invalid });

            return new DeckValidPackage { entries = errors.ToArray() };
        }
    }
}
