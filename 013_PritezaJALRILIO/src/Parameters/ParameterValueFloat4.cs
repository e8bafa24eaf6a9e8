/*
 * Wraps a Float4 as a parameter value, with Equals, GetHashCode and ToString delegated to Float4
 * itself. The IParameterValue and object Equals overloads demand the exact wrapper class before
 * calling the typed Equals. The == and != operators use object.Equals, so null operands are
 * handled without a NullReferenceException.
 */
using System;
using System.Diagnostics;
using GalmeRel;

namespace Priteza.JALRILIO.Parameters
{
    [Serializable]
    [DebuggerDisplay("{ValueFloat4}")]
    sealed class ParameterValueFloat4 : IParameterValue, IEquatable<IParameterValue>, IEquatable<ParameterValueFloat4>
    {
        public Float4 ValueFloat4 { get; private set; }

        public ParameterValueFloat4(Float4 value)
        {
            ValueFloat4 = value;
        }


        public bool Equals(IParameterValue other)
        {
            if (other == null)
                return false;

            // Only another ParameterValueFloat4 can match, so a Float3 or Float4x4 wrapper always
            // compares unequal.
            if (other.GetType() != typeof(ParameterValueFloat4))
                return false;

            return Equals((ParameterValueFloat4)other);
        }

        public bool Equals(ParameterValueFloat4 other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return other.ValueFloat4.Equals(ValueFloat4);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParameterValueFloat4)) return false;
            return Equals((ParameterValueFloat4)obj);
        }

        public override int GetHashCode()
        {
            return ValueFloat4.GetHashCode();
        }

        public static bool operator ==(ParameterValueFloat4 left, ParameterValueFloat4 right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ParameterValueFloat4 left, ParameterValueFloat4 right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            // ParametersSet.ToString shows this text for a Float4 parameter.
            return ValueFloat4.ToString();
        }
    }
}
