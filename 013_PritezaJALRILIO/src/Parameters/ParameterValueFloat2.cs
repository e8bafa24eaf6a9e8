/*
 * Wraps a Float2 as a parameter value. Equality, hashing and text all delegate to Float2's own
 * Equals, GetHashCode and ToString. The IParameterValue and object Equals overloads first demand
 * exactly this wrapper class, and the operators go through object.Equals, which deals with nulls
 * before calling the overridden Equals.
 */
using System;
using System.Diagnostics;
using GalmeRel;

namespace Priteza.JALRILIO.Parameters
{
    [Serializable]
    [DebuggerDisplay("{ValueFloat2}")]
    sealed class ParameterValueFloat2 : IParameterValue, IEquatable<IParameterValue>, IEquatable<ParameterValueFloat2>
    {
        public Float2 ValueFloat2 { get; private set; }

        public ParameterValueFloat2(Float2 value)
        {
            ValueFloat2 = value;
        }


        public bool Equals(IParameterValue other)
        {
            if (other == null)
                return false;

            // A Float3 or Float4 wrapper is never equal to this one, whatever its components.
            if (other.GetType() != typeof(ParameterValueFloat2))
                return false;

            return Equals((ParameterValueFloat2)other);
        }

        public bool Equals(ParameterValueFloat2 other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return other.ValueFloat2.Equals(ValueFloat2);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParameterValueFloat2)) return false;
            return Equals((ParameterValueFloat2)obj);
        }

        public override int GetHashCode()
        {
            return ValueFloat2.GetHashCode();
        }

        public static bool operator ==(ParameterValueFloat2 left, ParameterValueFloat2 right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ParameterValueFloat2 left, ParameterValueFloat2 right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            // Whatever Float2.ToString produces is what ParametersSet.ToString shows for this
            // parameter.
            return ValueFloat2.ToString();
        }
    }

}
