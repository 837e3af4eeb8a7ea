// Stands in for the maker's shared SDK utilities: one deck rule of a format (e.g. size_rule 60, card_count_rule 4).
namespace SharedSDKUtils.DeckValidation
{
    public class DeckRule
    {
        public string ruleLocID;
        public int count;
        public string exemptCardsQuery;
    }
}
