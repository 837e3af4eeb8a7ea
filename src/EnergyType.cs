/// <summary>
/// Energy type enum; Colorless is its only value.
/// </summary>
public enum EnergyType
{
    Colorless
}
