using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// These coroutines write their outcome into the result object passed in, rather than returning it.
/// </summary>
public interface IExpansionChallengeController
{
    ExpansionChallengeProfileData ProfileData { get; }
    IReadOnlyList<string> ArchivedChallenges { get; }
    ExpansionChallengeData LoadedChallengeData { get; }
    Action OnUpdateProfile { get; set; }
    /// <summary>
    /// Check IsProfileDataValid before reading ProfileData.
    /// </summary>
    bool IsProfileDataValid { get; }

    /// <summary>
    /// Asks the server for the latest ProfileData for the ExpansionChallenge feature
    /// and updates client state, if needed. Assumed the server will always be reachable.
    /// </summary>
    IEnumerator UpdateArchiveProfileAndChallengeData();
    /// <summary>
    /// A null argument falls back to the currently loaded profile or challenge data.
    /// </summary>
    TierRewardsInfo GetTierRewardsInfoForExpansionChallenge(ExpansionChallengeProfileData profileData = null, ExpansionChallengeData expansionChallengeData = null);
    IEnumerator GetChallengeData(string expansionChallengeConfigId, ExpansionChallengeDataResult result);
    IEnumerator GetProfileData();

    /// <summary>
    /// Asks the server to update the ChallengeProfile to show that the user has seen the welcome window
    /// for the current week's challenge
    /// </summary>
    IEnumerator SetWelcomeSeen(bool welcomeSeen);
    IEnumerator PurchaseChallengePass(PurchaseChallengePassResult result, bool withPlus, ActionGroupType actionGroupType);
    IEnumerator RedeemTierRewards(string challengeId, int tierLevel, TierRewardType tierRewardType, RedeemTierRewardResult result);
    /// <summary>
    /// This overload leaves out the challenge ID, so it works on the currently loaded challenge.
    /// </summary>
    IEnumerator RedeemTierRewards(int tierLevel, TierRewardType tierRewardType, RedeemTierRewardResult result);
    IEnumerator PurchaseTier(int tierLevel, ActionGroupType actionGroupType, PurchaseTierResult result);
}
