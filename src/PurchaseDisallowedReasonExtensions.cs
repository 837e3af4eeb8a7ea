/// <summary>
/// Purchase counts as allowed only when the reason value is exactly NONE.
/// </summary>
public static class PurchaseDisallowedReasonExtensions
{
    public static bool IndicatesCanPurchase(this CardPurchaseEvaluator.PurchaseDisallowedReason reasons)
    {
        return reasons == CardPurchaseEvaluator.PurchaseDisallowedReason.NONE;
    }
}
