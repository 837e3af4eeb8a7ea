// Stand-in for the engine's Material: a render material asset.
namespace UnityEngine
{
    public class Material : Object { }
}
