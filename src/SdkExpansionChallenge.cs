/*
 * Adapts the static ExpansionChallenge API of RainierClientSDK to the IExpansionChallenge
 * interface that DefaultExpansionChallengeController depends on. Each method awaits the matching
 * static call with its arguments unchanged and returns that result. The onError callback goes
 * straight to the SDK, and an exception from the call faults the returned task, which the
 * controller checks with IsCompletedSuccessfully.
 */
using RainierClientSDK.source.ExpansionChallenge;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using System;
using System.Threading.Tasks;

using ErrorResponseAction = System.Action<SharedLogicUtils.DataTypes.ErrorResponse>;

/// <summary>
/// This class is used to route calls to the static Expansion Challenge methods in RainierClientSDK.source.ExpansionChallenge.ExpansionChallenge for testing and mocking purposes
/// </summary>
public class SdkExpansionChallenge : IExpansionChallenge
{
    public async Task<ExpansionChallengeProfileDataResult> GetExpansionChallengeProfileData(ErrorResponseAction onError)
    {
        return await RainierClientSDK.source.ExpansionChallenge.ExpansionChallenge.GetExpansionChallengeProfileData(onError);
    }

    public async Task<ExpansionChallengeProfileDataResult> SetExpansionChallengeWelcomeSeen(bool welcomeSeen, ErrorResponseAction onError)
    {
        return await RainierClientSDK.source.ExpansionChallenge.ExpansionChallenge.SetExpansionChallengeWelcomeSeen(welcomeSeen, onError);
    }

    /// <summary>
    /// onError comes first here, as in the SDK call it forwards to, rather than last as in the
    /// other methods.
    /// </summary>
    public async Task<PurchaseProExpansionResult> PurchaseProExpansionPass(ErrorResponseAction onError, bool withPlus, ActionGroupType actionGroupType)
    {
        return await RainierClientSDK.source.ExpansionChallenge.ExpansionChallenge.PurchaseProExpansionPass(onError, withPlus, actionGroupType);
    }

    /// <summary>
    /// verboseServerLogging defaults to false, and the Default controller never passes it.
    /// </summary>
    public async Task<RedeemExpansionResult> RedeemTierRewardsForExpansionChallenge(string challengeId, int tierLevel, TierRewardType tierRewardType, ErrorResponseAction onError, bool verboseServerLogging = false)
    {
        return await RainierClientSDK.source.ExpansionChallenge.ExpansionChallenge.RedeemTierRewardsForExpansionChallenge(challengeId, tierLevel, tierRewardType, onError, verboseServerLogging);
    }

    public async Task<PurchaseTierResponse> PurchaseTier(int tierLevel, ActionGroupType actionGroupType, ErrorResponseAction onError)
    {
        return await RainierClientSDK.source.ExpansionChallenge.ExpansionChallenge.PurchaseTier(tierLevel, actionGroupType, onError);
    }

    /// <summary>
    /// The controller's refresh step uses this one response to set both ArchivedChallenges and
    /// ProfileData.
    /// </summary>
    public async Task<ExpansionChallengeArchiveAndProfileDataResult> GetUpdatedExpansionChallengeArchiveAndProfileData(ErrorResponseAction onError)
    {
        return await RainierClientSDK.source.ExpansionChallenge.ExpansionChallenge.GetUpdatedExpansionChallengeArchiveAndProfileData(onError);
    }
}
