/// <summary>
/// Converter that reads a page JSON into ShopPageFeaturedData.
/// </summary>
public class ShopPageSerialization_Featured : ShopPageSerialization<ShopPageFeaturedData>
{
}
