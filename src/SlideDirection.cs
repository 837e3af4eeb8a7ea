/// <summary>
/// Which way the big card slides when the overlay changes archetype.
/// </summary>
public enum SlideDirection
{
    STAY,
    LEFT,
    RIGHT
}
