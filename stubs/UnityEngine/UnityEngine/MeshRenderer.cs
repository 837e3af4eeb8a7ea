// Stand-in for the engine's MeshRenderer: the renderer of a mesh.
namespace UnityEngine
{
    public sealed class MeshRenderer : Renderer { }
}
