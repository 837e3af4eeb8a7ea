using System;

namespace LANNOLIX.Collections.Reorderable
{
    /// <summary>
    /// Shows a list as a reorderable list under a header in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReorderableAttribute : Attribute
    {
        public string headerName;
    }
}
