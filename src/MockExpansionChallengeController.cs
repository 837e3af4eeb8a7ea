/*
 * Provides a Mock-mode controller that answers every call without data or side effects. Properties
 * are never assigned and stay null, IsProfileDataValid reports false, and each coroutine finishes
 * at once without touching the holder passed to it.
 */
using RainierClientSDK.source.ExpansionChallenge;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MockExpansionChallengeController : IExpansionChallengeController
{
    /// <summary>
    /// These auto-properties have only getters and no initializer, so they are always null; code
    /// reading them in Mock mode must handle null.
    /// </summary>
    public ExpansionChallengeProfileData    ProfileData             { get; }
    public IReadOnlyList<string>            ArchivedChallenges      { get; }
    public ExpansionChallengeData           LoadedChallengeData     { get; }

    public bool IsProfileDataValid => false;

    /// <summary>
    /// Kept only so the interface setter works; nothing here calls it.
    /// </summary>
    public Action OnUpdateProfile { get; set; }

    public IEnumerator UpdateArchiveProfileAndChallengeData()
    {
        yield break;
    }

    public TierRewardsInfo GetTierRewardsInfoForExpansionChallenge(ExpansionChallengeProfileData profileData = null, ExpansionChallengeData expansionChallengeData = null)
    {
        // Returns an info object with no field set, whereas the Default controller uses
        // int.MaxValue for a first tier that has no collectable reward.
        return new TierRewardsInfo();
    }

    public IEnumerator GetChallengeData(string expansionChallengeConfigId, ExpansionChallengeDataResult result)
    {
        yield break;
    }

    public IEnumerator GetProfileData()
    {
        yield break;
    }

    public IEnumerator SetWelcomeSeen(bool welcomeSeen)
    {
        yield break;
    }

    public IEnumerator PurchaseChallengePass(PurchaseChallengePassResult result, bool withPlus, ActionGroupType actionGroupType)
    {
        yield break;
    }

    public IEnumerator RedeemTierRewards(string challengeId, int tierLevel, TierRewardType tierRewardType, RedeemTierRewardResult result)
    {
        yield break;
    }

    public IEnumerator RedeemTierRewards(int tierLevel, TierRewardType tierRewardType, RedeemTierRewardResult result)
    {
        yield break;
    }

    public IEnumerator PurchaseTier(int tierLevel, ActionGroupType actionGroupType, PurchaseTierResult result)
    {
        yield break;
    }
}
