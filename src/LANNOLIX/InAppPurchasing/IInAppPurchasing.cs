using System;
using System.Collections.Generic;
using LANNOLIX.InAppPurchasing.Fulfillment;

namespace LANNOLIX.InAppPurchasing
{
  /// <summary>
  /// Purchase events report the product ID, and purchases are fulfilled by the handler given to
  /// InitializePurchasing.
  /// </summary>
  public interface IInAppPurchasing
  {
    /// <summary>
    /// Whether or not IAP is available for purchasing on both the current platform and
    ///   by the current user profile.
    /// </summary>
    bool IsPurchasingAvailable { get; }

    /// <summary>
    /// Event fired when purchasing is initialized and ready to do transactions.
    /// </summary>
    event Action OnPurchasingAvailable;

    /// <summary>
    /// Event fired when a purchase is successful on the platform.
    /// </summary>
    event Action<string> OnPurchaseSuccess;

    /// <summary>
    /// Event fired when a purchase is canceled on the platform.
    /// </summary>
    event Action<string> OnPurchaseCanceled;

    /// <summary>
    /// Event fired when a purchase is failed on the platform.
    /// </summary>
    event Action<string> OnPurchaseFailed;

    /// <summary>
    /// Event fired when a purchased was successfully fulfilled.
    /// </summary>
    event Action<string> OnFulfillmentSuccess;

    /// <summary>
    /// Event fired when a purchased item failed fulfillment.
    /// </summary>
    event Action<string> OnFulfillmentFailed;

    /// <summary>
    /// Initialize the in app purchasing system.
    /// </summary>
    /// <param name="consumableProductIds">The list of IAP product IDs to make available to the app.</param>
    /// <param name="fulfillmentHandler">The class responsible for sending fulfillment requests to the server.</param>
    /// <returns>True if the transaction can proceed.</returns>
    bool InitializePurchasing(IEnumerable<string> consumableProductIds, IFulfillmentHandler fulfillmentHandler);

    /// <summary>
    /// Starts the purchase transaction flow for the provided product ID.
    /// </summary>
    /// <param name="productId">The product ID to purchase.</param>
    /// <returns>True if the transaction can proceed.</returns>
    bool InitiatePurchase(string productId);

    /// <summary>
    /// Checks if the given ID is available for purchase on both the current platform and
    ///   by the current user profile.
    /// </summary>
    /// <param name="productId">Product ID to check.</param>
    /// <returns>True if the given product can be purchased.</returns>
    bool IsAvailableForPurchase(string productId);

    /// <summary>
    /// Check if the provided product id was purchased and is pending fulfillment.
    /// </summary>
    /// <param name="productId">Product id to check fulfillment status of.</param>
    /// <returns>True if the product is pending fulfillment.</returns>
    bool IsPendingFulfillment(string productId);

    /// <summary>
    /// Get the price of the product. If this value is not available, this will return false.
    /// </summary>
    /// <param name="productId">Product Id to check.</param>
    /// <returns>True if the product is available and the price is available.</returns>
    bool GetPurchasePrice(string productId, out string price);
  }
}
