using RainierClientSDK.source.ExpansionChallenge;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Talks to the server through the injected IExpansionChallenge and caches profile, archive and
/// challenge data. Every server call waits its turn in one FIFO queue, so requests run one at a
/// time in the order they were started.
/// </summary>
public class DefaultExpansionChallengeController : IExpansionChallengeController
{
    private IExpansionChallenge     _expansionChallenge;

    public ExpansionChallengeProfileData    ProfileData             { get; private set; }
    public IReadOnlyList<string>            ArchivedChallenges      { get; private set; }
    public ExpansionChallengeData           LoadedChallengeData     { get; private set; }


    /// <summary>
    /// Throws if ProfileData is still null, so check it before reading this while the first load
    /// has not finished.
    /// </summary>
    public bool IsProfileDataValid => ProfileData.currentExpansionChallengeId != null;

    public Action OnUpdateProfile { get; set; }

    /// <summary>
    /// Each waiting request holds one id here; the head of the queue is the request allowed to run.
    /// Every path that enqueues must dequeue exactly once, or all later requests wait forever.
    /// </summary>
    private readonly Queue<Guid> _requestQueue = new Queue<Guid>();

    public DefaultExpansionChallengeController(IExpansionChallenge expansionChallenge)
    {
        _expansionChallenge = expansionChallenge;
    }

    /// <summary>
    /// Refreshes archive and profile, then reloads challenge data when the current challenge id
    /// changed or no challenge data is loaded, as after a failed load. On the first run the
    /// previous id is "", so any non-empty id triggers a load.
    /// </summary>
    public IEnumerator UpdateArchiveProfileAndChallengeData()
    {
        var previousExpansionChallengeId = ProfileData != null ? ProfileData.currentExpansionChallengeId : "";

        yield return GetUpdatedArchiveAndProfileData();

        // If the config changed get the loaded challenge data
        if (ProfileData != null && (LoadedChallengeData == null || previousExpansionChallengeId != ProfileData.currentExpansionChallengeId))
            yield return GetCurrentExpansionChallengeData();
    }

    /// <summary>
    /// Counts unlocked tiers with an unclaimed free or paid reward. Null arguments fall back to the
    /// cached data; if either is still null, the result is zero rewards with both first tiers left
    /// at int.MaxValue.
    /// </summary>
    public TierRewardsInfo GetTierRewardsInfoForExpansionChallenge(ExpansionChallengeProfileData profileData = null, ExpansionChallengeData expansionChallengeData = null)
    {
        if (profileData == null)
            profileData = ProfileData;

        if (expansionChallengeData == null)
            expansionChallengeData = LoadedChallengeData;

        var result = new TierRewardsInfo()
        {
            NumberOfCollectableRewards = 0,
            FirstCollectableFreeTier = int.MaxValue,
            FirstCollectablePaidTier = int.MaxValue
        };

        if (profileData != null && expansionChallengeData != null)
        {
            var expansionTiers = expansionChallengeData.expansionTiers;
            var rewardsProgress = profileData.GetRewardsProgressById(expansionChallengeData.serverId);

            if (rewardsProgress != null)
            {
                // Scanning starts after the lower of the two claimed tiers, so one track that is
                // behind is still covered. Without the pro pass only the free track counts.
                // Example: free claimed 5, paid claimed 2 with the pass gives a start at tier 3.
                var lastClaimedTier = Mathf.Min(rewardsProgress.claimedFreeTier, rewardsProgress.hasProExpansion ? rewardsProgress.claimedPaidTier : int.MaxValue);

                // Go through each tier that is unlocked and we have not claimed, to see if there is something that can be 
                // collected on that tier
                for (int tier = lastClaimedTier + 1; tier <= rewardsProgress.currentUnlockedTier && tier < expansionChallengeData.expansionTiers.Count; ++tier)
                {
                    // If there are free tier rewards and the first reward is not "-" (shown when there is no reward) and we have not claimed the tier, increment the number of collectable rewards
                    if (expansionTiers[tier].freeTierRewardIds != null && expansionTiers[tier].freeTierRewardIds.Count > 0 &&
                        expansionTiers[tier].freeTierRewardIds[0] != "-" && tier > rewardsProgress.claimedFreeTier)
                    {
                        // One tier can add up to two rewards, one free and one paid.
                        ++result.NumberOfCollectableRewards;
                        if (tier < result.FirstCollectableFreeTier)
                            result.FirstCollectableFreeTier = tier;
                    }

                    // If there are pro pass rewards and the first reward is not "-" (shown when there is no reward) and we have not claimed the tier, increment the number of collectable rewards
                    if (rewardsProgress.hasProExpansion && expansionTiers[tier].paidTierRewardIds != null && expansionTiers[tier].paidTierRewardIds.Count > 0 &&
                        expansionTiers[tier].paidTierRewardIds[0] != "-" && tier > rewardsProgress.claimedPaidTier)
                    {
                        ++result.NumberOfCollectableRewards;
                        if (tier < result.FirstCollectablePaidTier)
                            result.FirstCollectablePaidTier = tier;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Sets result.data only on success; on failure it stays as it was, so callers must handle a
    /// null result.
    /// </summary>
    public IEnumerator GetChallengeData(string expansionChallengeConfigId, ExpansionChallengeDataResult result)
    {
        var task = ConfigManager.GetDataFromConfigAsync<ExpansionChallengeData>(expansionChallengeConfigId, "data", (response) => { });
        while (!task.IsCompleted)
            yield return null;

        if (!task.IsFaulted)
            result.data = task.Result;
    }

    public IEnumerator GetProfileData()
    {
        // We want this process to complete this way because it is either part of a high level process or a user
        // interface process. We cannot claim an Expansion Challenge reward unless we know it exists, so we have to wait.
        yield return WaitForTurn("GetProfileData()");

        var task = _expansionChallenge.GetExpansionChallengeProfileData(OnQueryServiceError);

        while (!task.IsCompleted)
            yield return null;

        // A failed or unsuccessful response leaves the cached profile as it was and does not raise
        // OnUpdateProfile.
        if (task.IsCompletedSuccessfully && task.Result != null && task.Result.success)
        {
            ProfileData = task.Result.profileData;
            OnUpdateProfile?.Invoke();
        }

        // Runs even on failure so the next queued request can start.
        _requestQueue.Dequeue();
    }

    public IEnumerator SetWelcomeSeen(bool welcomeSeen)
    {
        yield return WaitForTurn("SetWelcomeSeen()");

        var task = _expansionChallenge.SetExpansionChallengeWelcomeSeen(welcomeSeen, OnQueryServiceError);

        while (!task.IsCompleted)
            yield return null;

        if (task.IsCompletedSuccessfully && task.Result != null)
        {
            if (task.Result.success)
            {
                ProfileData = task.Result.profileData;
                OnUpdateProfile?.Invoke();
            }
        }

        _requestQueue.Dequeue();
    }

    public IEnumerator PurchaseChallengePass(PurchaseChallengePassResult result, bool withPlus, ActionGroupType actionGroupType)
    {
        var expansionChallengePassItemId = withPlus ? LoadedChallengeData.expansionPassPlusItemId : LoadedChallengeData.expansionPassItemId;
        // Funds are checked against cached currency before queueing, so a purchase that cannot be
        // afforded never reaches the server or takes a turn.
        if (ManagerSingleton<ItemSetDatabaseManager>.instance.ItemSets.TryGetValue(expansionChallengePassItemId, out var itemSet))
        {
            var missingFunds = new Dictionary<CurrencyType, long>();
            
            // Check player funds to see if they will be able to afford the purchase
            var playerCurrency = RainierClientSDK.source.Commerce.Commerce.GetCachedCurrency();
            playerCurrency.TryGetValue(CurrencyType.Hard, out var availableHardCurrency);
            // A missing currency entry reads as 0, so the full cost counts as the deficit.
            // Example: cost 300 hard with 120 available leaves 180 missing.
            var deficitHardCurrency = itemSet.costs.hard - availableHardCurrency;
            if (deficitHardCurrency > 0)
                missingFunds[CurrencyType.Hard] = deficitHardCurrency;

            playerCurrency.TryGetValue(CurrencyType.Soft, out var availableSoftCurrency);
            var deficitSoftCurrency = itemSet.costs.soft - availableSoftCurrency;
            if (deficitSoftCurrency > 0)
                missingFunds[CurrencyType.Soft] = deficitSoftCurrency;

            playerCurrency.TryGetValue(CurrencyType.Trade, out var availableTradeCurrency);
            var deficitTradeCurrency = itemSet.costs.trade - availableTradeCurrency;
            if (deficitTradeCurrency > 0)
                missingFunds[CurrencyType.Trade] = deficitTradeCurrency;

            if (missingFunds.Count > 0)
            {
                result.data.missingFunds = missingFunds;
                result.data.status = PurchaseProExpansionResult.Status.insufficientFunds;
                result.data.message = "Client side check for funds failed. Not enough Currency.";
                // Returns before WaitForTurn, so nothing was enqueued and nothing must be
                // dequeued.
                yield break;
            }
        }
        else
        {
            result.data.status = PurchaseProExpansionResult.Status.error;
            result.data.message = $"Client side lookup of the ItemSet failed. ({expansionChallengePassItemId}) was not found.";
            yield break;
        }

        // We want this process to complete this way because it is part of an explicit user action to spend funds.
        yield return WaitForTurn($"PurchaseChallengePass(withPlus:{withPlus})");

        var task = _expansionChallenge.PurchaseProExpansionPass(OnQueryServiceError, withPlus, actionGroupType);

        while (!task.IsCompleted)
            yield return null;

        // Currency is refetched after the purchase, whatever its outcome, so the cached balances
        // used by later fund checks match the server.
        var currencyTask = RainierClientSDK.source.Commerce.Commerce.GetCurrencyAsync((response) => { });
        while (!currencyTask.IsCompleted)
            yield return null;

        if (task.IsCompletedSuccessfully && task.Result != null)
        {
            if (task.Result.success)
            {
                // Only the pass flag is updated locally; the rest of the profile is not reloaded
                // here.
                ProfileData.hasChallengePass = true;
                OnUpdateProfile?.Invoke();
            }

            result.data = task.Result;
        }

        _requestQueue.Dequeue();
    }

    public IEnumerator RedeemTierRewards(string challengeId, int tierLevel, TierRewardType tierRewardType, RedeemTierRewardResult result)
    {
        // We want this process to complete this way because it is part of an explicit user action to redeem rewards.
        yield return WaitForTurn($"RedeemTierRewards(challengeId:{challengeId}, tierLevel:{tierLevel}, tierRewardType:{tierRewardType})");

        var task = _expansionChallenge.RedeemTierRewardsForExpansionChallenge(challengeId, tierLevel, tierRewardType, OnQueryServiceError);

        while (!task.IsCompleted)
            yield return null;

        if (task.IsCompletedSuccessfully && task.Result != null)
        {
            if (task.Result.success)
            {
                ProfileData = task.Result.profileData;
                OnUpdateProfile?.Invoke();
            }

            result.data = task.Result;
        }

        _requestQueue.Dequeue();
    }

    /// <summary>
    /// Uses the current challenge from the cached profile, so ProfileData must be loaded first.
    /// </summary>
    public IEnumerator RedeemTierRewards(int tierLevel, TierRewardType tierRewardType, RedeemTierRewardResult result)
    {
        yield return RedeemTierRewards(ProfileData.currentExpansionChallengeId, tierLevel, tierRewardType, result);
    }

    public IEnumerator PurchaseTier(int tierLevel, ActionGroupType actionGroupType, PurchaseTierResult result)
    {
        // We want this process to complete this way because it is part of an explicit user action to spend funds.
        yield return WaitForTurn($"PurchaseTier(tierLevel:{tierLevel})");

        var task = _expansionChallenge.PurchaseTier(tierLevel, actionGroupType, OnQueryServiceError);

        while (!task.IsCompleted)
            yield return null;

        var currencyTask = RainierClientSDK.source.Commerce.Commerce.GetCurrencyAsync((response) => { });
        while (!currencyTask.IsCompleted)
            yield return null;

        if (task.IsCompletedSuccessfully && task.Result != null)
        {
            if (task.Result.success)
            { 
                // Only total XP is updated from the response; unlocked tier and other fields stay
                // as cached until the next profile fetch.
                ProfileData.expansionChallengeTotalXP = task.Result.currentXP;
                OnUpdateProfile?.Invoke();
            }

            result.data = task.Result;
        }

        _requestQueue.Dequeue();
    }

    /// <summary>
    /// Enqueues a fresh id and yields frames until it reaches the head. The caller owns the dequeue
    /// once its work is done. The source text is not used.
    /// </summary>
    private IEnumerator WaitForTurn(string source)
    {
        var id = Guid.NewGuid();

        _requestQueue.Enqueue(id);
        // Peek is safe here because the queue holds at least this id until the caller dequeues it.
        while (_requestQueue.Peek() != id)
            yield return null;
    }

    private IEnumerator GetUpdatedArchiveAndProfileData(UpdatedArchiveAndProfileResult result = null)
    {
        // We want this process to complete this way because it is either part of a high level process or a user
        // interface process. We cannot claim an Expansion Challenge reward unless we know it exists, so we have to wait.
        yield return WaitForTurn("GetUpdatedArchiveAndProfileData()");

        var task = _expansionChallenge.GetUpdatedExpansionChallengeArchiveAndProfileData(OnQueryServiceError);

        while (!task.IsCompleted)
            yield return null;

        if (task.IsCompletedSuccessfully)
        {
            // Result is filled even when success is false, so callers can read the server's reply.
            if (result != null)
                result.data = task.Result;

            if (task.Result != null && task.Result.success)
            {
                ArchivedChallenges = task.Result.archivedChallenges;
                ProfileData = task.Result.profileData;
                OnUpdateProfile?.Invoke();
            }
        }

        _requestQueue.Dequeue();
    }

    private IEnumerator GetCurrentExpansionChallengeData()
    {
        var result = new ExpansionChallengeDataResult();

        // Not queued itself; it relies on GetChallengeData, which makes no queued service call.
        yield return GetChallengeData(ProfileData.currentExpansionChallengeId, result);

        LoadedChallengeData = result.data;
    }

    /// <summary>
    /// Errors are ignored here; failures show only as a faulted task or an unsuccessful result.
    /// </summary>
    private static void OnQueryServiceError(SharedLogicUtils.DataTypes.ErrorResponse response)
    {
    }
}
