using System;

namespace LANNOLIX.Collections.Reorderable
{
    // Shows a list as a reorderable list under a header in the inspector.
    [AttributeUsage(AttributeTargets.Field)]
    public class ReorderableAttribute : Attribute
    {
        public string headerName;
    }
}
