// Stands in for the maker's shared logic library: claimed and unlocked tiers of one expansion challenge.
namespace SharedLogicUtils.source.DataTypes.ExpansionChallenge
{
    public class ExpansionChallengeRewardsProgress
    {
        public string challengeId;
        public int currentUnlockedTier;
        public int claimedFreeTier;
        public int claimedPaidTier;
        public bool hasProExpansion;
    }
}
