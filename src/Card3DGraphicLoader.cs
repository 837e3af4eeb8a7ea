/// <summary>
/// Card loader for the 3D card model.
/// </summary>
public class Card3DGraphicLoader : CardBasicGraphicLoader
{
}
