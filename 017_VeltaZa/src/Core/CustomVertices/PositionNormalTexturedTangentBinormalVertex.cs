using System;
using System.Runtime.InteropServices;
using SlimDX.Direct3D9;
using GalmeRel;

namespace VeltaZa.Core.CustomVertices
{
    /// <summary>
    /// Custom vertex structure: a position, a normal, a texture coordinate, a tangent and a binormal; it has no fixed-function format and is used through its declaration, where ComputeTangentFrame fills the tangent frame.
    /// Declaration order sets the memory layout, matching <see cref="Format"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PositionNormalTexturedTangentBinormalVertex
    {
        [VertexElement(DeclarationType.Float3, DeclarationUsage.Position)]
        public float X;
        public float Y;
        public float Z;

        [VertexElement(DeclarationType.Float3, DeclarationUsage.Normal)]
        public Float3 Normal;

        [VertexElement(DeclarationType.Float2, DeclarationUsage.TextureCoordinate)]
        public float Tu;
        public float Tv;

        [VertexElement(DeclarationType.Float3, DeclarationUsage.Tangent)]
        public Float3 Tangent;

        [VertexElement(DeclarationType.Float3, DeclarationUsage.Binormal)]
        public Float3 Binormal;

        /// <summary>Gets the size of the vertex structure in bytes.</summary>
        public static int SizeInBytes { get { return Marshal.SizeOf(typeof(PositionNormalTexturedTangentBinormalVertex)); } }

        /// <summary>Gets the D3D9 vertex format of the vertex structure.</summary>
        public static VertexFormat Format
        {
            get { return VertexFormat.None; }
        }

        public PositionNormalTexturedTangentBinormalVertex(float x, float y, float z, Float3 normal) : this()
        {
            X = x;
            Y = y;
            Z = z;
            Normal = normal;
        }
    }
}
