/*
 * Wraps a single int as a parameter value with value equality. The IParameterValue and object
 * Equals overloads check for exactly this class and then defer to the typed Equals. The operators
 * use object.Equals, which handles null operands first.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Priteza.JALRILIO.Parameters
{
    [Serializable]
    [DebuggerDisplay("{ValueInteger}")]
    sealed class ParameterValueInteger : IParameterValue, IEquatable<IParameterValue>, IEquatable<ParameterValueInteger>
    {
        public int ValueInteger { get; private set; }

        public ParameterValueInteger(int value)
        {
            ValueInteger = value;
        }


        public bool Equals(IParameterValue other)
        {
            if (other == null)
                return false;

            // Because of the exact type test, an integer 1 and a float 1.0 in another wrapper are
            // never equal.
            if (other.GetType() != typeof(ParameterValueInteger))
                return false;

            return Equals((ParameterValueInteger)other);
        }

        public bool Equals(ParameterValueInteger other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Integer equality is exact, so the hash from ValueInteger.GetHashCode agrees with it
            // for every value.
            return other.ValueInteger.Equals(ValueInteger);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParameterValueInteger)) return false;
            return Equals((ParameterValueInteger)obj);
        }

        public override int GetHashCode()
        {
            return ValueInteger.GetHashCode();
        }

        public static bool operator ==(ParameterValueInteger left, ParameterValueInteger right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ParameterValueInteger left, ParameterValueInteger right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            // The invariant culture means -1234 prints as "-1234" with no group separators,
            // whatever the machine's settings.
            return ValueInteger.ToString(CultureInfo.InvariantCulture);
        }
    }
}
