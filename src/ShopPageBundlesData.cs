/// <summary>
/// Adds nothing to ShopPageData; a distinct type read by the bundles converter.
/// </summary>
public class ShopPageBundlesData : ShopPageData
{
}
