/*
 * Wraps a byte array as a parameter value. Equality, hashing and the operators follow the same
 * pattern as the other wrappers: each Equals overload leads into the typed Equals after an exact
 * type check.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Priteza.JALRILIO.Parameters
{
    [Serializable]
    [DebuggerDisplay("{ValueData}")]
    sealed class ParameterValueData : IParameterValue, IEquatable<IParameterValue>, IEquatable<ParameterValueData>
    {
        public byte[] ValueData { get; private set; }

        public ParameterValueData(byte[] value)
        {
            ValueData = value;
        }

        public bool Equals(IParameterValue other)
        {
            if (other == null)
                return false;

            if (other.GetType() != typeof(ParameterValueData))
                return false;

            return Equals((ParameterValueData)other);
        }

        public bool Equals(ParameterValueData other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // object.Equals on two arrays compares references, not contents. The same array
            // instance is equal, two separate arrays with identical bytes are not, and two null
            // arrays are equal.
            return Equals(other.ValueData, ValueData);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParameterValueData)) return false;
            return Equals((ParameterValueData)obj);
        }

        public override int GetHashCode()
        {
            // Uses the array's reference-based hash, which agrees with the reference-based Equals;
            // a null array hashes to 0.
            return ValueData != null ? ValueData.GetHashCode() : 0;
        }

        public static bool operator ==(ParameterValueData left, ParameterValueData right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ParameterValueData left, ParameterValueData right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            // Shows only the length, for example "Length: 16", or "Length: null" when there is no
            // array, with the count in invariant digits.
            return "Length: " + (ValueData == null ? "null" : ValueData.Length.ToString(CultureInfo.InvariantCulture));
        }
    }
}
