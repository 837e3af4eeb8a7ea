/*
 * An empty class with no members or behavior.
 */
namespace LANNOLIX.InAppPurchasing.Fulfillment
{
    public class FulfillmentRequestInfo
    {
    }
}
