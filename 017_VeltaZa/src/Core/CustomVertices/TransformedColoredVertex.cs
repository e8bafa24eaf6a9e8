using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using SlimDX.Direct3D9;
using GalmeRel;

namespace VeltaZa.Core.CustomVertices
{
    // Summary:
    //     Custom vertex structure for transformed position and color.
    public struct TransformedColoredVertex : IEquatable<TransformedColoredVertex>
    {
        #region Public properties

        // Summary:
        //     Gets or sets vertex X value.
        public float X
        {
            // The position is a struct property, so one component cannot be assigned in place.
            // Each setter rebuilds the whole Float4 from the three unchanged components and the
            // new one.
            get { return Position.X; }
            set { Position = new Float4(value, Position.Y, Position.Z, Position.W); }
        }

        // Summary:
        //     Gets or sets vertex Y value.
        public float Y
        {
            get { return Position.Y; }
            set { Position = new Float4(Position.X, value, Position.Z, Position.W); }
        }

        // Summary:
        //     Gets or sets vertex Z value.
        public float Z
        {
            get { return Position.Z; }
            set { Position = new Float4(Position.X, Position.Y, value, Position.W); }
        }

        // Summary:
        //     Gets or sets vertex Rhw value.
        public float Rhw
        {
            get { return Position.W; }
            set { Position = new Float4(Position.X, Position.Y, Position.Z, value); }
        }

        /// <summary>
        /// Declaration order sets the memory layout. The position must stay before the color so the
        /// bytes match PositionRhw | Diffuse, where the position comes first.
        /// </summary>
        [VertexElement(DeclarationType.Float4, DeclarationUsage.Position)]
        private Float4 Position { get; set; }

        // Summary:
        //     Gets or sets vertex color.
        [VertexElement(DeclarationType.Color, DeclarationUsage.Color)]
        public int Color { get; set; }

        // Summary:
        //     Gets the size of the custom vertex structure in bytes.
        //
        // Returns:
        //     The size of the custom vertex structure in bytes.
        public static int SizeInBytes { get { return Marshal.SizeOf(typeof(TransformedColoredVertex)); } }

        // Summary:
        //     Gets the D3D9 vertex definition format of the custom vertex structure.
        //
        // Returns:
        //     The D3D9 vertex definition format of the custom vertex structure.
        public static VertexFormat Format
        {
            // PositionRhw marks pre-transformed screen-space vertices, so Direct3D 9 skips vertex
            // transformation and lighting for them.
            get { return VertexFormat.Diffuse | VertexFormat.PositionRhw; }
        }

        #endregion

        #region Construct and destruct

        // Summary:
        //     Initializes a new instance of the
        //     TransformedColoredVertex structure.
        //
        // Parameters:
        //   x:
        //     Homogenous x component of the vertex.
        //
        //   y:
        //     Homogenous y component of the vertex.
        //
        //   z:
        //     Homogenous z component of the vertex.
        //
        //   rhw:
        //     Reciprocal of homogeneous w.
        //
        //   color:
        //     Color of the vertex in argb format.
        public TransformedColoredVertex(float x, float y, float z, float rhw, int color) : this()
        {
            // The this() chain zeroes the backing fields first. A struct constructor cannot call
            // property setters before every field is assigned.
            Position = new Float4(x, y, z, rhw);
            Color = color;
        }

        #endregion

        #region Operators

        public static bool operator ==(TransformedColoredVertex left, TransformedColoredVertex right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TransformedColoredVertex left, TransformedColoredVertex right)
        {
            return !(left == right);
        }

        #endregion

        #region Methods

        #region Override from Object

        public override int GetHashCode()
        {
            // Equal vertices give equal sums, which is what the hash contract needs. The sum wraps
            // on overflow under the default unchecked context.
            return Position.GetHashCode() + Color.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // An exact type match is required, so a boxed value of any other type returns false
            // instead of failing the cast below.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            return Equals((TransformedColoredVertex) obj);
        }

        #endregion

        #region Implements the interface IEquatable<TransformedColoredVertex>

        public bool Equals(TransformedColoredVertex other)
        {
            // Two vertices are equal only when both the position and the packed color match.
            return this.Position == other.Position && this.Color == other.Color;
        }

        #endregion

        #region Override from Object

        public override string ToString()
        {
            // The color is printed as hex of the signed int, so -16776961 prints as FF0000FF.
            return string.Format(CultureInfo.CurrentCulture, "{0} (#{1})", Position, Color.ToString("X"));
        }

        #endregion

        #endregion
    }
}
