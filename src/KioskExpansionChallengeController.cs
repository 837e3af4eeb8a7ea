/*
 * Stands in for the expansion challenge service in Kiosk mode without any network calls. Every
 * property stays null and IsProfileDataValid is always false. Each coroutine ends on its first
 * step without writing to the holder it receives, so callers find result.data unchanged.
 */
using RainierClientSDK.source.ExpansionChallenge;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KioskExpansionChallengeController : IExpansionChallengeController
{
    /// <summary>
    /// Get-only auto-properties with no initializer, so these are always null and callers must
    /// check them before use.
    /// </summary>
    public ExpansionChallengeProfileData    ProfileData             { get; }
    public IReadOnlyList<string>            ArchivedChallenges      { get; }
    public ExpansionChallengeData           LoadedChallengeData     { get; }


    public bool IsProfileDataValid => false;

    /// <summary>
    /// Stored so callers can assign it, but this class never invokes it.
    /// </summary>
    public Action OnUpdateProfile { get; set; }

    public IEnumerator UpdateArchiveProfileAndChallengeData()
    {
        yield break;
    }

    public TierRewardsInfo GetTierRewardsInfoForExpansionChallenge(ExpansionChallengeProfileData profileData = null, ExpansionChallengeData expansionChallengeData = null)
    {
        // No field is set here, unlike the Default controller, which sets both FirstCollectable
        // tiers to int.MaxValue when nothing can be collected.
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
