/*
 * Wraps a single float as a parameter value and compares by value. The typed Equals does the work.
 * The IParameterValue and object overloads first require exactly this class, and the operators go
 * through object.Equals, which handles nulls.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Priteza.JALRILIO.Parameters
{
    [Serializable]
    [DebuggerDisplay("{ValueFloat}")]
    sealed class ParameterValueFloat : IParameterValue, IEquatable<IParameterValue>, IEquatable<ParameterValueFloat>
    {
        public float ValueFloat { get; private set; }

        public ParameterValueFloat(float value)
        {
            ValueFloat = value;
        }


        public bool Equals(IParameterValue other)
        {
            if (other == null)
                return false;

            // The exact type test keeps an integer wrapper holding 1 from ever equalling a float
            // wrapper holding 1.0.
            if (other.GetType() != typeof(ParameterValueFloat))
                return false;

            return Equals((ParameterValueFloat)other);
        }

        public bool Equals(ParameterValueFloat other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // float.Equals, unlike ==, treats NaN as equal to NaN, so two NaN parameters compare
            // equal and can be found in hashed collections.
            return other.ValueFloat.Equals(ValueFloat);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParameterValueFloat)) return false;
            return Equals((ParameterValueFloat)obj);
        }

        public override int GetHashCode()
        {
            return ValueFloat.GetHashCode();
        }

        public static bool operator ==(ParameterValueFloat left, ParameterValueFloat right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ParameterValueFloat left, ParameterValueFloat right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            // The invariant culture keeps a dot as the separator, so 1.5f prints "1.5" on any
            // machine.
            return ValueFloat.ToString(CultureInfo.InvariantCulture);
        }
    }

}
