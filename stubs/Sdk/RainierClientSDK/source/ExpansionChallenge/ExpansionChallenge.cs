// Stand-in for the game's server SDK: the expansion challenge service over RainierClientSDK.ServerState.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;

namespace RainierClientSDK.source.ExpansionChallenge
{
    public static class ExpansionChallenge
    {
        private static ServerState.ExpansionChallengeState State => ServerState.Current.expansionChallenge;

        private static void Fail(Action<ErrorResponse> onError, string message) => onError?.Invoke(new ErrorResponse { message = message });

        private static ExpansionChallengeProfileData Profile(Action<ErrorResponse> onError)
        {
            if (State.profile == null) Fail(onError, "No expansion challenge profile");
            return State.profile;
        }

        public static Task<ExpansionChallengeProfileDataResult> GetExpansionChallengeProfileData(Action<ErrorResponse> onError)
        {
            var profile = Profile(onError);
            return Task.FromResult(new ExpansionChallengeProfileDataResult { success = profile != null, profileData = ServerState.Copy(profile) });
        }

        public static Task<ExpansionChallengeProfileDataResult> SetExpansionChallengeWelcomeSeen(bool welcomeSeen, Action<ErrorResponse> onError)
        {
            var profile = Profile(onError);
            if (profile != null) profile.welcomeSeen = welcomeSeen;
            return Task.FromResult(new ExpansionChallengeProfileDataResult { success = profile != null, profileData = ServerState.Copy(profile) });
        }

        public static Task<ExpansionChallengeArchiveAndProfileDataResult> GetUpdatedExpansionChallengeArchiveAndProfileData(Action<ErrorResponse> onError)
        {
            var profile = Profile(onError);
            return Task.FromResult(new ExpansionChallengeArchiveAndProfileDataResult
            {
                success = profile != null,
                archivedChallenges = new List<string>(State.archive),
                profileData = ServerState.Copy(profile)
            });
        }

        public static Task<PurchaseProExpansionResult> PurchaseProExpansionPass(Action<ErrorResponse> onError, bool withPlus, ActionGroupType actionGroupType)
        {
            var result = new PurchaseProExpansionResult { status = PurchaseProExpansionResult.Status.error };
            var profile = Profile(onError);
            var progress = profile?.GetRewardsProgressById(profile.currentExpansionChallengeId);
            if (progress == null || profile.hasChallengePass)
            {
                result.message = progress == null ? "No current expansion challenge" : "Challenge pass already owned";
                Fail(onError, result.message);
                return Task.FromResult(result);
            }
            var cost = withPlus ? State.passPlusCost : State.passCost;
            var state = ServerState.Current;
            if (!state.TrySpend(cost))
            {
                foreach (var c in cost)
                {
                    state.currencies.TryGetValue(c.Key, out var held);
                    if (c.Value > held) result.missingFunds[c.Key] = c.Value - held;
                }
                result.status = PurchaseProExpansionResult.Status.insufficientFunds;
                result.message = "Not enough currency";
                return Task.FromResult(result);
            }
            profile.hasChallengePass = true;
            progress.hasProExpansion = true;
            result.status = PurchaseProExpansionResult.Status.success;
            return Task.FromResult(result);
        }

        public static Task<RedeemExpansionResult> RedeemTierRewardsForExpansionChallenge(string challengeId, int tierLevel, TierRewardType tierRewardType, Action<ErrorResponse> onError, bool verboseServerLogging = false)
        {
            var result = new RedeemExpansionResult();
            var profile = Profile(onError);
            var progress = profile?.GetRewardsProgressById(challengeId);
            var paid = tierRewardType == TierRewardType.Paid;
            if (progress == null || tierLevel > progress.currentUnlockedTier || (paid && !progress.hasProExpansion)
                || tierLevel <= (paid ? progress.claimedPaidTier : progress.claimedFreeTier))
            {
                Fail(onError, $"Tier {tierLevel} ({tierRewardType}) of {challengeId} cannot be redeemed");
                return Task.FromResult(result);
            }
            if (paid) progress.claimedPaidTier = tierLevel;
            else progress.claimedFreeTier = tierLevel;
            result.success = true;
            result.profileData = ServerState.Copy(profile);
            return Task.FromResult(result);
        }

        public static Task<PurchaseTierResponse> PurchaseTier(int tierLevel, ActionGroupType actionGroupType, Action<ErrorResponse> onError)
        {
            var result = new PurchaseTierResponse();
            var profile = Profile(onError);
            var progress = profile?.GetRewardsProgressById(profile.currentExpansionChallengeId);
            var tiers = progress == null ? 0 : tierLevel - progress.currentUnlockedTier;
            if (tiers <= 0 || !ServerState.Current.TrySpend(State.tierCost, tiers))
            {
                Fail(onError, tiers <= 0 ? $"Tier {tierLevel} is already unlocked" : "Not enough currency");
                return Task.FromResult(result);
            }
            progress.currentUnlockedTier = tierLevel;
            profile.expansionChallengeTotalXP = Math.Max(profile.expansionChallengeTotalXP, tierLevel * State.xpPerTier);
            result.success = true;
            result.currentXP = profile.expansionChallengeTotalXP;
            return Task.FromResult(result);
        }
    }
}
