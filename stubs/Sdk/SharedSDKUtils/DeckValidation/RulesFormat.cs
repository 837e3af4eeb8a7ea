// Stands in for the maker's shared SDK utilities: deck rules of one format, read from its rules config document;
// its card queries are card database filters, resolved into card id sets when built for validation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CardDatabase.DataAccess;
using SharedLogicUtils.Config.Controllers;
using SharedLogicUtils.source.DeckValidation;

namespace SharedSDKUtils.DeckValidation
{
    public class RulesFormat
    {
        public static readonly Dictionary<DeckFormat, RulesFormat> Loaded = new Dictionary<DeckFormat, RulesFormat>();

        public DeckFormat format;
        public List<DeckRule> deckRules = new List<DeckRule>();
        public string validCardsForFormatQuery;

        private HashSet<string> validCards;
        private HashSet<string> countExemptCards = new HashSet<string>();

        public Task BuildDataForValidationAsync(ConfigLoader loader, IRulesDocIdProvider rulesDocIdProvider)
        {
            try
            {
                var db = CardDatabase.DataAccess.CardDatabase.Current ?? throw new InvalidOperationException("The card database is not loaded");
                HashSet<string> Ids(string query) => new HashSet<string>(db.Select(query).Select(c => c.CardID), StringComparer.OrdinalIgnoreCase);
                validCards = Ids(validCardsForFormatQuery);
                var exemptQuery = deckRules?.Find(r => r.ruleLocID == DeckValidationService.CARD_COUNT_RULE)?.exemptCardsQuery;
                countExemptCards = string.IsNullOrEmpty(exemptQuery) ? new HashSet<string>() : Ids(exemptQuery);
                lock (Loaded) Loaded[format] = this;
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        public bool IsCardValidForFormat(CardDataRow card)
        {
            if (validCards == null) throw new InvalidOperationException($"Rules of {format} are not built for validation");
            return validCards.Contains(card.CardID);
        }

        public bool IsExemptFromCardCount(CardDataRow card) => card != null && countExemptCards.Contains(card.CardID);

        public int GetRuleCount(string ruleLocID)
        {
            var rule = deckRules?.Find(r => r.ruleLocID == ruleLocID);
            return rule == null ? -1 : rule.count;
        }

        public static RulesFormat Find(string format)
        {
            if (format == null || !Enum.TryParse(format, true, out DeckFormat f)) return null;
            lock (Loaded) return Loaded.TryGetValue(f, out var rules) ? rules : null;
        }
    }
}
