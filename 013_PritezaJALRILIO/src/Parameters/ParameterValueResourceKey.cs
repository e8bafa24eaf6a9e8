/*
 * Wraps a resource key string as a parameter value of its own class, apart from
 * ParameterValueString. ParametersSet.GetAllResourceKeys picks entries out by this type. Equality
 * requires exactly this class, so a key and a plain string with the same text are unequal. The
 * operators go through object.Equals for null handling.
 */
using System;
using System.Diagnostics;

namespace Priteza.JALRILIO.Parameters
{
    [Serializable]
    [DebuggerDisplay("{ValueKey}")]
    sealed class ParameterValueResourceKey : IParameterValue, IEquatable<IParameterValue>, IEquatable<ParameterValueResourceKey>
    {
        public string ValueKey { get; private set; }

        public ParameterValueResourceKey(string valueKey)
        {
            ValueKey = valueKey;
        }

        public bool Equals(IParameterValue other)
        {
            if (other == null)
                return false;

            // A ParameterValueString holding the same text fails this check.
            if (other.GetType() != typeof(ParameterValueResourceKey))
                return false;

            return Equals((ParameterValueResourceKey)other);
        }

        public bool Equals(ParameterValueResourceKey other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // The instance string.Equals is ordinal and case-sensitive, so "Title" and "title" are
            // different keys.
            return other.ValueKey.Equals(ValueKey);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParameterValueResourceKey)) return false;
            return Equals((ParameterValueResourceKey)obj);
        }

        public override int GetHashCode()
        {
            return ValueKey.GetHashCode();
        }

        public static bool operator ==(ParameterValueResourceKey left, ParameterValueResourceKey right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ParameterValueResourceKey left, ParameterValueResourceKey right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            // Returns the bare key, so ParametersSet.ToString prints it without quotes.
            return ValueKey;
        }
    }
}
