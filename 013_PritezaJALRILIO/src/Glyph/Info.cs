/*
 * Describes the source font as read from the info element. It holds the face name, size, style
 * flags, charset and rendering settings, with padding and spacing kept as the raw attribute
 * strings. It provides value equality across all twelve fields and a copy that shares the
 * immutable strings.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Priteza.JALRILIO.Glyph
{
    [DebuggerDisplay("{Face} {Size} B:{Bold} I:{Italic}")]
    public class Info
    {
        [XmlAttribute("face")]
        public string Face;

        [XmlAttribute("size")]
        public int Size;

        /// <summary>
        /// Kept as an int, so XmlSerializer parses the attribute as an integer; a non-numeric value
        /// such as "true" makes deserialisation fail.
        /// </summary>
        [XmlAttribute("bold")]
        public int Bold;

        [XmlAttribute("italic")]
        public int Italic;

        [XmlAttribute("charset")]
        public int Charset;

        [XmlAttribute("unicode")]
        public int Unicode;

        [XmlAttribute("stretchH")]
        public int StretchH;

        [XmlAttribute("smooth")]
        public int Smooth;

        [XmlAttribute("aa")]
        public int AA;

        /// <summary>
        /// Stored as the unparsed attribute text, and Equals compares the exact string, so
        /// "1,1,1,1" and "1, 1, 1, 1" count as different.
        /// </summary>
        [XmlAttribute("padding")]
        public string Padding;

        [XmlAttribute("spacing")]
        public string Spacing;

        [XmlAttribute("outline")]
        public int Outline;

        /// <summary>
        /// Folds the twelve fields into one value with the 17/23 scheme; the string fields use the
        /// string hash when they are present.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 17;
            hashCode = Face != null ? hashCode * 23 + Face.GetHashCode() : 0;
            hashCode = hashCode * 23 + Size.GetHashCode();
            hashCode = hashCode * 23 + Bold.GetHashCode();
            hashCode = hashCode * 23 + Italic.GetHashCode();
            hashCode = hashCode * 23 + Charset.GetHashCode();
            hashCode = hashCode * 23 + Unicode.GetHashCode();
            hashCode = hashCode * 23 + StretchH.GetHashCode();
            hashCode = hashCode * 23 + Smooth.GetHashCode();
            hashCode = hashCode * 23 + AA.GetHashCode();
            hashCode = Padding != null ? hashCode * 23 + Padding.GetHashCode() : 0;
            hashCode = Spacing != null ? hashCode * 23 + Spacing.GetHashCode() : 0;
            hashCode = hashCode * 23 + Outline.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Strings match when both are null or ordinally equal, and ints compare by value; the
        /// first mismatch returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(obj, this))
                return true;
            if (!(obj is Info info))
                return false;
            if ((Face == null) != (info.Face == null) || Face != null && !Face.Equals(info.Face))
                return false;
            if (!Size.Equals(info.Size))
                return false;
            if (!Bold.Equals(info.Bold))
                return false;
            if (!Italic.Equals(info.Italic))
                return false;
            if (!Charset.Equals(info.Charset))
                return false;
            if (!Unicode.Equals(info.Unicode))
                return false;
            if (!StretchH.Equals(info.StretchH))
                return false;
            if (!Smooth.Equals(info.Smooth))
                return false;
            if (!AA.Equals(info.AA))
                return false;
            if ((Padding == null) != (info.Padding == null) || Padding != null && !Padding.Equals(info.Padding))
                return false;
            if ((Spacing == null) != (info.Spacing == null) || Spacing != null && !Spacing.Equals(info.Spacing))
                return false;
            return Outline.Equals(info.Outline);
        }

        /// <summary>
        /// Copies every field into a new Info. The strings are shared references, which is enough
        /// because .NET strings cannot be modified.
        /// </summary>
        public Info Clone()
        {
            return new Info
            {
                Face = Face,
                Size = Size, AA = AA, Bold = Bold, Italic = Italic, Charset = Charset, Unicode = Unicode, StretchH = StretchH, Smooth = Smooth, Padding = Padding, Spacing = Spacing, Outline = Outline
            };
        }
    }
}
