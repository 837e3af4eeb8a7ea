/// <summary>
/// Adds nothing to ShopPageData; a distinct type read by the currency converter.
/// </summary>
public class ShopPageCurrencyData : ShopPageData
{
}
