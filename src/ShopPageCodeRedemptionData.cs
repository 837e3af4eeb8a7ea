/// <summary>
/// Adds nothing to ShopPageData; a distinct type with no converter shown here.
/// </summary>
public class ShopPageCodeRedemptionData : ShopPageData
{
}
