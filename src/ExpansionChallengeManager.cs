/*
 * Exposes expansion challenge state and actions as a singleton manager that hands every member to
 * a controller, which ExpansionChallengeFactory picks during Initialize. Properties and
 * OnUpdateProfile read and write the controller directly, and each coroutine wrapper yields the
 * controller's coroutine so callers wait for it to finish. Coroutines cannot return values, so
 * callers pass one of the holder classes below and read its data field afterwards.
 */
using RainierClientSDK.source.ExpansionChallenge;
using System;
using System.Collections;
using System.Collections.Generic;

using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using SharedLogicUtils.source.DataTypes.Analytics;

using UnityEngine;

public class ExpansionChallengeManager : ManagerSingleton<ExpansionChallengeManager>
{
    /// <summary>
    /// Null until Initialize runs, and every member below dereferences it, so none may be used
    /// before initialization.
    /// </summary>
    private IExpansionChallengeController _expansionChallengeController;

    public ExpansionChallengeProfileData    ProfileData             => _expansionChallengeController.ProfileData;
    public IReadOnlyList<string>            ArchivedChallenges      => _expansionChallengeController.ArchivedChallenges;
    public ExpansionChallengeData           LoadedChallengeData     => _expansionChallengeController.LoadedChallengeData;


    public bool IsProfileDataValid          => _expansionChallengeController.IsProfileDataValid;

    /// <summary>
    /// The handler is stored on the controller, which in Default mode invokes it after each
    /// successful profile change.
    /// </summary>
    public Action OnUpdateProfile
    {
        set => _expansionChallengeController.OnUpdateProfile = value;
        get => _expansionChallengeController.OnUpdateProfile;
    }

    public override List<Type> Dependencies => new List<Type>() { typeof(NetworkManager), typeof(DebugManager) };

    /// <summary>
    /// The controller is created first because the initial update at the end runs through it; in
    /// Default mode that update fills ProfileData and ArchivedChallenges and then loads challenge
    /// data for the current challenge id.
    /// </summary>
    protected override IEnumerator Initialize()
    {
        _expansionChallengeController = ExpansionChallengeFactory.Create(this);

        if (ManagerSingleton<DebugManager>.instance)
        {
            ManagerSingleton<DebugManager>.instance.AddManagerModeDebugDropdown<ManagerMode.Option>(this);
        }

        // Initial setup of CurrentExpansionChallenge, archived challenges, and profile info 
        yield return UpdateArchiveProfileAndChallengeData();
    }

    /// <summary>
    /// Null arguments fall back to the controller's ProfileData and LoadedChallengeData; in Default
    /// mode a first tier is int.MaxValue when nothing on that track can be collected.
    /// </summary>
    public TierRewardsInfo GetTierRewardsInfoForExpansionChallenge(ExpansionChallengeProfileData profileData = null, ExpansionChallengeData expansionChallengeData = null)
    {
        return _expansionChallengeController.GetTierRewardsInfoForExpansionChallenge(profileData, expansionChallengeData);
    }

    public IEnumerator UpdateArchiveProfileAndChallengeData()
    {
        yield return _expansionChallengeController.UpdateArchiveProfileAndChallengeData();
    }

    /// <summary>
    /// In Default mode this reads config without joining the request queue and leaves result.data
    /// unchanged when the fetch faults.
    /// </summary>
    public IEnumerator GetChallengeData(string expansionChallengeConfigId, ExpansionChallengeDataResult result)
    {
        yield return _expansionChallengeController.GetChallengeData(expansionChallengeConfigId, result);
    }

    public IEnumerator GetProfileData()
    {
        yield return _expansionChallengeController.GetProfileData();
    }

    public IEnumerator SetWelcomeSeen(bool welcomeSeen)
    {
        yield return _expansionChallengeController.SetWelcomeSeen(welcomeSeen);
    }

    /// <summary>
    /// In Default mode LoadedChallengeData must already be loaded, and a client-side currency check
    /// can end with insufficientFunds before any server request.
    /// </summary>
    public IEnumerator PurchaseChallengePass(PurchaseChallengePassResult result, bool withPlus, ActionGroupType actionGroupType)
    {
        yield return _expansionChallengeController.PurchaseChallengePass(result, withPlus, actionGroupType);
    }

    public IEnumerator RedeemTierRewards(string challengeId, int tierLevel, TierRewardType tierRewardType, RedeemTierRewardResult result)
    {
        yield return _expansionChallengeController.RedeemTierRewards(challengeId, tierLevel, tierRewardType, result);
    }

    /// <summary>
    /// Uses ProfileData.currentExpansionChallengeId, so profile data must already be loaded.
    /// </summary>
    public IEnumerator RedeemTierRewards(int tierLevel, TierRewardType tierRewardType, RedeemTierRewardResult result)
    {
        yield return _expansionChallengeController.RedeemTierRewards(tierLevel, tierRewardType, result);
    }

    public IEnumerator PurchaseTier(int tierLevel, ActionGroupType actionGroupType, PurchaseTierResult result)
    {
        yield return _expansionChallengeController.PurchaseTier(tierLevel, actionGroupType, result);
    }
}

/// <summary>
/// The Default controller fills data with the server response whenever the request task succeeds,
/// even when that response reports failure.
/// </summary>
public class UpdatedArchiveAndProfileResult
{
    public ExpansionChallengeArchiveAndProfileDataResult data;
}

public class ExpansionChallengeDataResult
{
    public SharedLogicUtils.source.DataTypes.ExpansionChallenge.ExpansionChallengeData data;
}

public class PurchaseChallengePassResult
{
    public PurchaseProExpansionResult data;
}

public class ExpansionProfileDataResult
{
    public ExpansionChallengeProfileDataResult data;
}

public class AddXPToCurrentExpansionResult
{
    public AddXPToCurrentExpansionChallengeResult data;
}

public class RedeemTierRewardResult
{
    public RedeemExpansionResult data;
}

public class PurchaseTierResult
{
    public PurchaseTierResponse data;
}
