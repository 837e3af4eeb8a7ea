/// <summary>
/// Converter that reads a page JSON into ShopPageExpansionData.
/// </summary>
public class ShopPageSerialization_Expansion : ShopPageSerialization<ShopPageExpansionData>
{
}
