/// <summary>
/// Converter that reads a page JSON into ShopPageBundlesData.
/// </summary>
public class ShopPageSerialization_Bundles : ShopPageSerialization<ShopPageBundlesData>
{
}
