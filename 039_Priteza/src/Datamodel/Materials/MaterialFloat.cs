/*
 * Wraps a single float as a material parameter value, reads and writes it as the float content of
 * an XML element, and compares and hashes instances by that float alone.
 */
using System;
using System.Diagnostics;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
    [DebuggerDisplay("{ValueFloat}")]
    public sealed class MaterialFloat : MaterialParameterValue, IEquatable<MaterialFloat>
    {
        public float ValueFloat { get; private set; }

        public MaterialFloat(float value)
        {
            ValueFloat = value;
        }

        public override string ToString()
        {
            // No format provider is passed, so the text follows the current culture, and 0.5 may
            // print as 0,5; the XML path goes through SetContentFloat instead.
            return ValueFloat.ToString();
        }

        #region XML

        public static MaterialFloat FromXml(XmlDeserializationInfo info)
        {
            return new MaterialFloat(info.GetFloatContent());
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.SetContentFloat(ValueFloat);
        }

        #endregion XML

        public override bool Equals(MaterialParameterValue other)
        {
            if (other == null) return false;
            // Only another MaterialFloat can match, so a boolean or string value never equals a
            // float value.
            if (other.GetType() != typeof(MaterialFloat)) return false;
            return Equals((MaterialFloat)other);
        }

        public bool Equals(MaterialFloat other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // float.Equals compares exactly, so values differing only by rounding are unequal,
            // while two NaN values count as equal, matching GetHashCode.
            return other.ValueFloat.Equals(ValueFloat);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(MaterialFloat)) return false;
            return Equals((MaterialFloat)obj);
        }

        public override int GetHashCode()
        {
            return ValueFloat.GetHashCode();
        }

        public static bool operator ==(MaterialFloat left, MaterialFloat right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MaterialFloat left, MaterialFloat right)
        {
            return !Equals(left, right);
        }
    }
}
