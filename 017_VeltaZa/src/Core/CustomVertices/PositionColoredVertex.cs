using System;
using System.Runtime.InteropServices;
using SlimDX.Direct3D9;
using GalmeRel;

namespace VeltaZa.Core.CustomVertices
{
    /// <summary>
    /// Custom vertex structure: a position and a color in argb format.
    /// Declaration order sets the memory layout, matching <see cref="Format"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PositionColoredVertex
    {
        [VertexElement(DeclarationType.Float3, DeclarationUsage.Position)]
        public float X;
        public float Y;
        public float Z;

        [VertexElement(DeclarationType.Color, DeclarationUsage.Color)]
        public int Color;

        /// <summary>Gets the size of the vertex structure in bytes.</summary>
        public static int SizeInBytes { get { return Marshal.SizeOf(typeof(PositionColoredVertex)); } }

        /// <summary>Gets the D3D9 vertex format of the vertex structure.</summary>
        public static VertexFormat Format
        {
            get { return VertexFormat.Position | VertexFormat.Diffuse; }
        }

        public PositionColoredVertex(float x, float y, float z, int color) : this()
        {
            X = x;
            Y = y;
            Z = z;
            Color = color;
        }
    }
}
