/*
 * Wraps a single bool as a material parameter value, reads and writes it as the boolean content of
 * an XML element, and gives it value equality, so two instances holding the same flag compare and
 * hash alike. The typed, object and base-class Equals overloads all lead into
 * Equals(MaterialBoolean). The operators go through the static object.Equals, which settles the
 * null cases before calling the instance method.
 */
using System;
using System.Diagnostics;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
    [DebuggerDisplay("{ValueBoolean}")]
    public sealed class MaterialBoolean : MaterialParameterValue, IEquatable<MaterialBoolean>
    {
        public bool ValueBoolean { get; private set; }

        public MaterialBoolean(bool value)
        {
            ValueBoolean = value;
        }

        public static MaterialBoolean FromXml(XmlDeserializationInfo info)
        {
            return new MaterialBoolean(info.GetBooleanContent());
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.SetContentBoolean(ValueBoolean);
        }

        public override bool Equals(MaterialParameterValue other)
        {
            if (other == null) return false;
            // Because the class is sealed, this exact-type test only rejects other kinds of
            // parameter value, such as a float or a string value.
            if (other.GetType() != typeof(MaterialBoolean)) return false;
            return Equals((MaterialBoolean)other);
        }

        public bool Equals(MaterialBoolean other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.ValueBoolean.Equals(ValueBoolean);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(MaterialBoolean)) return false;
            return Equals((MaterialBoolean)obj);
        }

        public override int GetHashCode()
        {
            return ValueBoolean.GetHashCode();
        }

        public static bool operator ==(MaterialBoolean left, MaterialBoolean right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MaterialBoolean left, MaterialBoolean right)
        {
            return !Equals(left, right);
        }
    }
}
