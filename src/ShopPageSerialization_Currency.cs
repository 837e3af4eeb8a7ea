/// <summary>
/// Converter that reads a page JSON into ShopPageCurrencyData.
/// </summary>
public class ShopPageSerialization_Currency : ShopPageSerialization<ShopPageCurrencyData>
{
}
