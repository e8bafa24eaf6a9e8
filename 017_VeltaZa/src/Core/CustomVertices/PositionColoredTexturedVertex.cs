using System;
using System.Runtime.InteropServices;
using SlimDX.Direct3D9;
using GalmeRel;

namespace VeltaZa.Core.CustomVertices
{
    /// <summary>
    /// Custom vertex structure: a position, a color in argb format and a texture coordinate.
    /// Declaration order sets the memory layout, matching <see cref="Format"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PositionColoredTexturedVertex
    {
        [VertexElement(DeclarationType.Float3, DeclarationUsage.Position)]
        public float X;
        public float Y;
        public float Z;

        [VertexElement(DeclarationType.Color, DeclarationUsage.Color)]
        public int Color;

        [VertexElement(DeclarationType.Float2, DeclarationUsage.TextureCoordinate)]
        public float Tu;
        public float Tv;

        /// <summary>Gets the size of the vertex structure in bytes.</summary>
        public static int SizeInBytes { get { return Marshal.SizeOf(typeof(PositionColoredTexturedVertex)); } }

        /// <summary>Gets the D3D9 vertex format of the vertex structure.</summary>
        public static VertexFormat Format
        {
            get { return VertexFormat.Position | VertexFormat.Diffuse | VertexFormat.Texture1; }
        }

        public PositionColoredTexturedVertex(float x, float y, float z, int color, float tu, float tv) : this()
        {
            X = x;
            Y = y;
            Z = z;
            Color = color;
            Tu = tu;
            Tv = tv;
        }
    }
}
