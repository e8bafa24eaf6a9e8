/*
 * Holds a colour as four float components in alpha, red, green, blue order, where a Color's 0 to
 * 255 channels map to 0 to 1, and converts it back to a Color, to a bracketed text form and to
 * XML. ToString and Parse use the same layout with invariant-culture numbers. ToXml and FromXml
 * store exactly that text as element content, so the XML value is the string form. Equality and
 * hashing compare all four floats exactly.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
    [DebuggerDisplay("{A};{R};{G};{B}")]
    public sealed class MaterialColor : MaterialParameterValue, IEquatable<MaterialColor>, ICloneable
    {
        /// <summary>
        /// Accepts a string in square brackets with four semicolon-separated fields, each starting
        /// with a digit, a minus sign or a dot and followed by digits, dots and more digits; Parse
        /// rejects anything else with a FormatException before slicing it.
        /// </summary>
        private const string COLOR_REGEX_PATTERN = @"^[[]([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]*;([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]*;([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]*;([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]*[]]$";
        private const string COLOR_STRING_START = "[";
        private const string COLOR_STRING_COMPONENT_SEPARATOR = ";";
        private const string COLOR_STRING_END = "]";

        public float A { get; private set; }
        public float R { get; private set; }
        public float G { get; private set; }
        public float B { get; private set; }

        /// <summary>
        /// Dividing each byte by 255 puts every channel in the 0 to 1 range, so a channel of 128
        /// becomes about 0.502.
        /// </summary>
        public MaterialColor(Color color) : this(color.A / 255f, color.R / 255f, color.G / 255f, color.B / 255f) { }
        /// <summary>
        /// Alpha defaults to 1, which is fully opaque.
        /// </summary>
        public MaterialColor(float r, float g, float b) : this(1, r, g, b) { }

        public MaterialColor(float a, float r, float g, float b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public Color ToColor()
        {
            // Each component is scaled by 255, truncated toward zero and clamped to 0..255, so
            // out-of-range components do not make Color.FromArgb throw: 0.5 gives 127, 1.2 gives
            // 306 clamped to 255, and -0.1 gives -25 clamped to 0.
            float a = Math.Max(0, Math.Min(255, (int)(255*A)));
            float r = Math.Max(0, Math.Min(255, (int)(255*R)));
            float g = Math.Max(0, Math.Min(255, (int)(255*G)));
            float b = Math.Max(0, Math.Min(255, (int)(255*B)));

            return Color.FromArgb((int)a, (int)r, (int)g, (int)b);
        }

        #region XML
        public override void ToXml(XmlSerializationInfo info)
        {
            info.SetContentString(ToString());
        }

        public static MaterialColor FromXml(XmlDeserializationInfo info)
        {
            return Parse(info.GetStringContent());
        }
        #endregion XML

        public override bool Equals(MaterialParameterValue other)
        {
            if (other == null) return false;
            if (other.GetType() != typeof (MaterialColor)) return false;
            return Equals((MaterialColor) other);
        }

        public bool Equals(MaterialColor other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.A.Equals(A) && other.R.Equals(R) && other.G.Equals(G) && other.B.Equals(B);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (MaterialColor)) return false;
            return Equals((MaterialColor) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = A.GetHashCode();
                // The multiplier 397 mixes in each component in turn, so swapping two channel
                // values usually changes the hash; unchecked lets the multiplication wrap instead
                // of throwing on overflow.
                result = (result*397) ^ R.GetHashCode();
                result = (result*397) ^ G.GetHashCode();
                result = (result*397) ^ B.GetHashCode();
                return result;
            }
        }

        public static bool operator ==(MaterialColor left, MaterialColor right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MaterialColor left, MaterialColor right)
        {
            return !Equals(left, right);
        }

        #region ICloneable Members
        /// <summary>
        /// Vytvoří bitovou kopii této struktury.
        /// </summary>
        /// <returns>Vrací bitovou kopii.</returns>
        public object Clone()
        {
            return new MaterialColor(A, R, G, B);
        }
        #endregion // ICloneable Members

        public static MaterialColor Parse(string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException(nameof(s));
            }

            if (!new Regex(COLOR_REGEX_PATTERN).IsMatch(s))
            {
                throw new FormatException("Parameter s doesn't match to Color string representation format.");
            }

            // Fields are cut out by walking from one separator to the next: for [1;0.5;0;0.25] the
            // slices start at 1, 3, 7 and 9 with lengths 1, 3, 1 and 4, giving alpha 1, red 0.5,
            // green 0 and blue 0.25.
            int startIndex = COLOR_STRING_START.Length;
            int length = s.IndexOf(COLOR_STRING_COMPONENT_SEPARATOR) - startIndex;
            float a = float.Parse(s.Substring(startIndex, length), CultureInfo.InvariantCulture.NumberFormat);

            startIndex = startIndex + length + COLOR_STRING_COMPONENT_SEPARATOR.Length;
            length = s.IndexOf(COLOR_STRING_COMPONENT_SEPARATOR, startIndex) - startIndex;
            float r = float.Parse(s.Substring(startIndex, length), CultureInfo.InvariantCulture.NumberFormat);

            startIndex = startIndex + length + COLOR_STRING_COMPONENT_SEPARATOR.Length;
            length = s.IndexOf(COLOR_STRING_COMPONENT_SEPARATOR, startIndex) - startIndex;
            float g = float.Parse(s.Substring(startIndex, length), CultureInfo.InvariantCulture.NumberFormat);

            startIndex = startIndex + length + COLOR_STRING_COMPONENT_SEPARATOR.Length;
            // The last field has no trailing separator, so its length runs up to the closing
            // bracket instead.
            length = s.Length - startIndex - COLOR_STRING_END.Length;
            float b = float.Parse(s.Substring(startIndex, length), CultureInfo.InvariantCulture.NumberFormat);

            return new MaterialColor(a, r, g, b);
        }

        /// <summary>
        /// Vrátí řetězec reprezentující hodnotu objektu.
        /// </summary>
        /// <returns>Vrací textovou reprezentaci; viz <see cref="Parse"/>.</returns>
        public override string ToString()
        {
            return COLOR_STRING_START 
                + A.ToString(CultureInfo.InvariantCulture.NumberFormat)
                + COLOR_STRING_COMPONENT_SEPARATOR
                + R.ToString(CultureInfo.InvariantCulture.NumberFormat)
                + COLOR_STRING_COMPONENT_SEPARATOR
                + G.ToString(CultureInfo.InvariantCulture.NumberFormat)
                + COLOR_STRING_COMPONENT_SEPARATOR
                + B.ToString(CultureInfo.InvariantCulture.NumberFormat)
                + COLOR_STRING_END;
        }
    }
}
