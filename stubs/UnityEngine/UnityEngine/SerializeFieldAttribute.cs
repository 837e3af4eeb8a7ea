// Stand-in for the engine's SerializeFieldAttribute: marks a private field as serialized.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeFieldAttribute : Attribute { }
}
