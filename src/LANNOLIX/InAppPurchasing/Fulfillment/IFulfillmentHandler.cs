using System;

namespace LANNOLIX.InAppPurchasing.Fulfillment
{
  /// <summary>
  /// Interface for the fulfillment handler class used by the in-app purchasing system.
  /// </summary>
  public interface IFulfillmentHandler
  {
    /// <summary>
    /// Performs a fulfillment request with the given IAP fulfillment request information.
    /// </summary>
    /// <param name="fulfillmentRequestInfo">Info used to make a fulfillment request.</param>
    void InitiateIAPFulfillment(FulfillmentRequestInfo fulfillmentRequestInfo);

    /// <summary>
    /// Event fired when a fulfillment request successfully completes.
    /// </summary>
    event Action<FulfillmentResponse> OnFulfillmentSuccess;

    /// <summary>
    /// Event fired when a fulfillment request did not successfully complete.
    /// </summary>
    event Action<FulfillmentResponse> OnFulfillmentFailed;
  }
}
