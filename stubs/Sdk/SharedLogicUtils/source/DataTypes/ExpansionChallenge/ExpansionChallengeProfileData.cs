// Stands in for the maker's shared logic library: a player's progress in expansion challenges.
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.ExpansionChallenge
{
    public class ExpansionChallengeProfileData
    {
        public string currentExpansionChallengeId;
        public int expansionChallengeTotalXP;
        public bool hasChallengePass;
        public bool welcomeSeen;
        public List<ExpansionChallengeRewardsProgress> rewardsProgress = new List<ExpansionChallengeRewardsProgress>();

        public ExpansionChallengeRewardsProgress GetRewardsProgressById(string challengeId) =>
            rewardsProgress.Find(p => p.challengeId == challengeId);
    }
}
