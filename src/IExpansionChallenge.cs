using RainierClientSDK.source.ExpansionChallenge;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using System;
using System.Threading.Tasks;

/// <summary>
/// Each call reports server failures through onError and also returns a result object to inspect.
/// </summary>
public interface IExpansionChallenge
{
    /// <summary>
    /// Gets the Expansion profile from the server using the authentication provided by the client
    /// to look up the specific user who is requesting it.
    /// </summary>
    /// <returns>ExpansionProfile object if we were able to communicate with the server and the query was successful</returns>
    Task<ExpansionChallengeProfileDataResult> GetExpansionChallengeProfileData(Action<ErrorResponse> onError);

    /// <summary>
    /// Asks the server to update the profile option to show that the user has seen the 'welcome to challenge' splash
    /// </summary>
    /// <returns>ExpansionProfile object if we were able to communicate with the server and the query was successful.  UI Elements will get refreshed</returns>
    Task<ExpansionChallengeProfileDataResult> SetExpansionChallengeWelcomeSeen(bool welcomeSeen, Action<ErrorResponse> onError);

    /// <summary>
    /// Asks the server to unlock the pro challenge pass for this user
    /// </summary>
    /// <returns>PurchaseProExpansionResult indicating successfully purchasing, failed due to insufficient currency and error. UI Elements will get refreshed</returns>
    Task<PurchaseProExpansionResult> PurchaseProExpansionPass(Action<ErrorResponse> onError, bool withPlus, ActionGroupType actionGroupType);

    /// <summary>
    /// Asks the server to redeem tier rewards for the given ExpansionChallenge
    /// </summary>
    /// <returns> RedeemExpansionResult that helps the app determine status of the action</returns>
    Task<RedeemExpansionResult> RedeemTierRewardsForExpansionChallenge(string challengeId, int tierLevel, TierRewardType tierRewardType, Action<ErrorResponse> onError, bool verboseServerLogging = false);

    /// <summary>
    /// Asks the server to unlock a given tier for this user
    /// </summary>
    /// <returns>PurchaseTierResponse that helps the app determine status of the action</returns>
    Task<PurchaseTierResponse> PurchaseTier(int tierLevel, ActionGroupType actionGroupType, Action<ErrorResponse> onError);
    /// <summary>
    /// Completing any of these calls also refreshes the UI elements that show challenge data.
    /// </summary>
    Task<ExpansionChallengeArchiveAndProfileDataResult> GetUpdatedExpansionChallengeArchiveAndProfileData(Action<ErrorResponse> onError);
}
