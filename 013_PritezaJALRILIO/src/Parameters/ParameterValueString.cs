/*
 * Wraps a string as a parameter value with text equality. Each Equals overload checks for exactly
 * this class before the typed Equals compares the strings. The operators go through object.Equals,
 * which handles null wrappers, and the wrapped string itself may also be null.
 */
using System;
using System.Diagnostics;

namespace Priteza.JALRILIO.Parameters
{
    [Serializable]
    [DebuggerDisplay("{ValueString}")]
    sealed class ParameterValueString : IParameterValue, IEquatable<IParameterValue>, IEquatable<ParameterValueString>
    {
        public string ValueString { get; private set; }

        public ParameterValueString(string value)
        {
            ValueString = value;
        }

        public bool Equals(IParameterValue other)
        {
            if (other == null)
                return false;

            // A resource key wrapper with identical text fails here, so the two kinds never
            // compare equal.
            if (other.GetType() != typeof(ParameterValueString))
                return false;

            return Equals((ParameterValueString)other);
        }

        public bool Equals(ParameterValueString other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // The static object.Equals makes two null strings equal and a null and a non-null
            // string unequal, and otherwise compares the text ordinally.
            return Equals(other.ValueString, ValueString);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParameterValueString)) return false;
            return Equals((ParameterValueString)obj);
        }

        public override int GetHashCode()
        {
            // Null hashes to 0, which fits the null-equals-null rule above.
            return ValueString != null ? ValueString.GetHashCode() : 0;
        }

        public static bool operator ==(ParameterValueString left, ParameterValueString right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ParameterValueString left, ParameterValueString right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            // May return null when the wrapped string is null, and StringBuilder then appends
            // nothing for it.
            return ValueString;
        }
    }
}
