// Stand-in for the engine's Quaternion: a rotation value (the stand-in's transforms do not rotate).
namespace UnityEngine
{
    public struct Quaternion { }
}
