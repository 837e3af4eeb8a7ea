// Stand-in for the engine's Sprite: an image asset.
namespace UnityEngine
{
    public sealed class Sprite : Object { }
}
