/*
 * Wraps a single string as a material parameter value, reads and writes it as the string content
 * of an XML element, and compares and hashes instances by that string, with null allowed as a
 * value.
 */
using System;
using System.Diagnostics;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
    [DebuggerDisplay("{ValueString}")]
    public sealed class MaterialString : MaterialParameterValue, IEquatable<MaterialString>
    {
        public string ValueString { get; private set; }

        public MaterialString(string value)
        {
            ValueString = value;
        }

        #region XML

        public static MaterialString FromXml(XmlDeserializationInfo info)
        {
            return new MaterialString(info.GetStringContent());
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.SetContentString(ValueString);
        }

        #endregion XML

        public override bool Equals(MaterialParameterValue other)
        {
            if (other == null) return false;
            // Only another MaterialString can match, so a string value never equals a float or
            // boolean value even when their text looks alike.
            if (other.GetType() != typeof(MaterialString)) return false;
            return Equals((MaterialString)other);
        }

        public bool Equals(MaterialString other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // The static object.Equals treats two null strings as equal and otherwise uses ordinal
            // string equality, so the comparison is case-sensitive.
            return Equals(other.ValueString, ValueString);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(MaterialString)) return false;
            return Equals((MaterialString)obj);
        }

        public override int GetHashCode()
        {
            // A null string hashes to 0, which keeps the hash consistent with Equals treating two
            // null values as equal.
            return ValueString == null ? 0 : ValueString.GetHashCode();
        }

        public static bool operator ==(MaterialString left, MaterialString right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MaterialString left, MaterialString right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            // Returns the raw value, which may be null.
            return this.ValueString;
        }
    }
}
