/*
 * Holds one glyph record read by XmlSerializer from the attributes of a char element. It gives
 * value equality over all ten fields and a field-by-field copy. VertexDataBuilder finds records by
 * ID and cuts the texture rectangle X, Y, Width, Height out of the atlas page named by Page. It
 * places the quad using XOffset and YOffset, then moves the pen right by XAdvance.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Priteza.JALRILIO.Glyph
{
    [DebuggerDisplay("id:{ID} x:{X} y:{Y} w:{Width} h:{Height}")]
    public class Char
    {
        [XmlAttribute("id")]
        public int ID;

        [XmlAttribute("x")]
        public int X;

        [XmlAttribute("y")]
        public int Y;

        [XmlAttribute("width")]
        public int Width;

        [XmlAttribute("height")]
        public int Height;

        [XmlAttribute("xoffset")]
        public int XOffset;

        [XmlAttribute("yoffset")]
        public int YOffset;

        [XmlAttribute("xadvance")]
        public int XAdvance;

        [XmlAttribute("page")]
        public int Page;

        [XmlAttribute("chnl")]
        public int Chnl;

        /// <summary>
        /// Mixes every field with the 17/23 multiply-add scheme, so records that are equal under
        /// Equals give the same hash. In C#'s default unchecked context large values wrap around
        /// rather than throw.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 17;
            hashCode = hashCode * 23 + ID.GetHashCode();
            hashCode = hashCode * 23 + X.GetHashCode();
            hashCode = hashCode * 23 + Y.GetHashCode();
            hashCode = hashCode * 23 + Width.GetHashCode();
            hashCode = hashCode * 23 + Height.GetHashCode();
            hashCode = hashCode * 23 + XOffset.GetHashCode();
            hashCode = hashCode * 23 + YOffset.GetHashCode();
            hashCode = hashCode * 23 + XAdvance.GetHashCode();
            hashCode = hashCode * 23 + Page.GetHashCode();
            hashCode = hashCode * 23 + Chnl.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Two records are equal only when all ten fields match, and a null or non-Char argument
        /// gives false. When adding a field, add it both here and in GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(obj, this))
                return true;
            if (!(obj is Char char_))
                return false;
            if (!ID.Equals(char_.ID))
                return false;
            if (!X.Equals(char_.X))
                return false;
            if (!Y.Equals(char_.Y))
                return false;
            if (!Width.Equals(char_.Width))
                return false;
            if (!Height.Equals(char_.Height))
                return false;
            if (!XOffset.Equals(char_.XOffset))
                return false;
            if (!YOffset.Equals(char_.YOffset))
                return false;
            if (!XAdvance.Equals(char_.XAdvance))
                return false;
            if (!Page.Equals(char_.Page))
                return false;
            return Chnl.Equals(char_.Chnl);
        }

        /// <summary>
        /// Returns an independent copy, and because every field is an int no state is shared with
        /// the original.
        /// </summary>
        public Char Clone()
        {
            return new Char
            {
                ID = ID,
                X = X, Y = Y,
                Width = Width,
                Height = Height,
                XOffset = XOffset,
                YOffset = YOffset,
                XAdvance = XAdvance,
                Page = Page,
                Chnl = Chnl
            };
        }
    }
}
