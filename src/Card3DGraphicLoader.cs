/// <summary>
/// Adds nothing to CardBasicGraphicLoader; it is a separate type of that loader.
/// </summary>
public class Card3DGraphicLoader : CardBasicGraphicLoader
{
}
