/// <summary>
/// Adds nothing to ShopPageData; a distinct type read by the featured converter.
/// </summary>
public class ShopPageFeaturedData : ShopPageData
{
}
