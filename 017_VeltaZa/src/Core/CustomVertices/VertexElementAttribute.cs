using System;
using SlimDX.Direct3D9;

namespace VeltaZa.Core.CustomVertices
{
    /// <summary>
    /// Marks a field or property of a vertex structure as one element of its vertex declaration;
    /// <see cref="VeltaZa.Core.Rendering.Direct3D9Manager.GetVertexElements"/> reads these
    /// attributes and sets <see cref="Offset"/> from the field's layout.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class VertexElementAttribute : Attribute
    {
        public VertexElementAttribute(DeclarationType type, DeclarationUsage usage)
        {
            Type = type;
            Usage = usage;
            Method = DeclarationMethod.Default;
        }

        public int Stream { get; set; }

        public int Offset { get; set; }

        public DeclarationType Type { get; private set; }

        public DeclarationMethod Method { get; set; }

        public DeclarationUsage Usage { get; private set; }
    }
}
