// Stand-in for the engine's Texture2D: a 2D image of the given size.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; }
        public int height { get; }
    }
}
