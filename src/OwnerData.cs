/// <summary>
/// A class with no members; its instances carry no state or behaviour.
/// </summary>
public class OwnerData
{
}
