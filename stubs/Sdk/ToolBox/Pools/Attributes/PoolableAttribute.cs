// Stands in for the maker's pooling toolbox: marks a component type as kept in an object pool.
using System;

namespace ToolBox.Pools.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PoolableAttribute : Attribute
    {
    }
}
