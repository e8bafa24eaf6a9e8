/*
 * Wraps a Float4x4 as a parameter value, delegating equality, hashing and text to Float4x4's own
 * members. Each Equals overload checks for exactly this wrapper class before the typed Equals
 * compares the wrapped values. The operators rely on object.Equals for nulls.
 * TrySetParameterFromString in ParametersSet has no branch for this type, so such a value changes
 * only through SetParameter.
 */
using System;
using System.Diagnostics;
using GalmeRel;

namespace Priteza.JALRILIO.Parameters
{
    [Serializable]
    [DebuggerDisplay("{ValueFloat4x4}")]
    sealed class ParameterValueFloat4x4 : IParameterValue, IEquatable<IParameterValue>, IEquatable<ParameterValueFloat4x4>
    {
        public Float4x4 ValueFloat4x4 { get; private set; }

        public ParameterValueFloat4x4(Float4x4 value)
        {
            ValueFloat4x4 = value;
        }


        public bool Equals(IParameterValue other)
        {
            if (other == null)
                return false;

            // Any other wrapper class, including the vector wrappers, is never equal to a matrix
            // value.
            if (other.GetType() != typeof(ParameterValueFloat4x4))
                return false;

            return Equals((ParameterValueFloat4x4)other);
        }

        public bool Equals(ParameterValueFloat4x4 other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return other.ValueFloat4x4.Equals(ValueFloat4x4);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParameterValueFloat4x4)) return false;
            return Equals((ParameterValueFloat4x4)obj);
        }

        public override int GetHashCode()
        {
            return ValueFloat4x4.GetHashCode();
        }

        public static bool operator ==(ParameterValueFloat4x4 left, ParameterValueFloat4x4 right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ParameterValueFloat4x4 left, ParameterValueFloat4x4 right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            // ParametersSet.ToString prints this text for a Float4x4 parameter.
            return ValueFloat4x4.ToString();
        }
    }
}
