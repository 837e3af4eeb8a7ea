// Stands in for the maker's shared logic library: gives the rules document of a deck format.
using SharedSDKUtils;

namespace SharedLogicUtils.source.DeckValidation
{
    public interface IRulesDocIdProvider
    {
        string GetRuleDocId(DeckFormat format);
    }
}
