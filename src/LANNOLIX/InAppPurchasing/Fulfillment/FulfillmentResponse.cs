/*
 * An empty class with no members, fields or behavior.
 */
namespace LANNOLIX.InAppPurchasing.Fulfillment
{
    public class FulfillmentResponse
    {
    }
}
