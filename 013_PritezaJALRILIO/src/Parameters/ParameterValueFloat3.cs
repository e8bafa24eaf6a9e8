/*
 * Wraps a Float3 as a parameter value, handing equality, hashing and text to Float3's own members.
 * The Equals overloads for IParameterValue and object first require exactly this wrapper class and
 * then use the typed Equals. The operators go through object.Equals, which settles null cases
 * before calling the overridden Equals.
 */
using System;
using System.Diagnostics;
using GalmeRel;

namespace Priteza.JALRILIO.Parameters
{
    [Serializable]
    [DebuggerDisplay("{ValueFloat3}")]
    sealed class ParameterValueFloat3 : IParameterValue, IEquatable<IParameterValue>, IEquatable<ParameterValueFloat3>
    {
        public Float3 ValueFloat3 { get; private set; }

        public ParameterValueFloat3(Float3 value)
        {
            ValueFloat3 = value;
        }


        public bool Equals(IParameterValue other)
        {
            if (other == null)
                return false;

            // A wrapper of any other class, even one holding three equal numbers in another form,
            // is unequal here.
            if (other.GetType() != typeof(ParameterValueFloat3))
                return false;

            return Equals((ParameterValueFloat3)other);
        }

        public bool Equals(ParameterValueFloat3 other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return other.ValueFloat3.Equals(ValueFloat3);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParameterValueFloat3)) return false;
            return Equals((ParameterValueFloat3)obj);
        }

        public override int GetHashCode()
        {
            return ValueFloat3.GetHashCode();
        }

        public static bool operator ==(ParameterValueFloat3 left, ParameterValueFloat3 right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ParameterValueFloat3 left, ParameterValueFloat3 right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            // This text is what ParametersSet.ToString prints for a Float3 parameter.
            return ValueFloat3.ToString();
        }
    }

}
