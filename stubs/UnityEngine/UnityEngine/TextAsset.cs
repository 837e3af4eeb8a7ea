// Stand-in for the engine's TextAsset: a text file asset.
namespace UnityEngine
{
    public class TextAsset : Object { }
}
