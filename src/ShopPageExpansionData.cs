/// <summary>
/// Adds nothing to ShopPageData; a distinct type read by the expansion converter.
/// </summary>
public class ShopPageExpansionData : ShopPageData
{
}
