/// <summary>
/// The direction to step to a neighbouring archetype stack, or to stay on the current one.
/// </summary>
public enum SlideDirection
{
    STAY,
    LEFT,
    RIGHT
}
