using System;

namespace Priteza.Framework.UI.Tools
{
    /// <summary>
    /// Marks a tool class whose operations use snapping.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class SupportsSnappingAttribute : Attribute
    {
    }
}
