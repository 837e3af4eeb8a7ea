// Stand-in for the engine's Canvas: the root of a UI hierarchy; UI units are screen pixels.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
    }
}
