/*
 * Wraps a single bool as a parameter value with value equality, so it can be stored behind
 * IParameterValue and compared. Every Equals overload leads into the typed Equals after an exact
 * type check. The == and != operators go through object.Equals, which handles nulls and then calls
 * the overridden Equals(object).
 */
using System;
using System.Diagnostics;

namespace Priteza.JALRILIO.Parameters
{
    [Serializable]
    [DebuggerDisplay("{ValueBoolean}")]
    sealed class ParameterValueBoolean : IParameterValue, IEquatable<IParameterValue>, IEquatable<ParameterValueBoolean>
    {
        public bool ValueBoolean { get; private set; }

        public ParameterValueBoolean(bool value)
        {
            ValueBoolean = value;
        }


        public bool Equals(IParameterValue other)
        {
            if (other == null)
                return false;

            // The match must be exact, so a boolean is never equal to another wrapper kind, such
            // as an integer holding 1.
            if (other.GetType() != typeof(ParameterValueBoolean))
                return false;

            return Equals((ParameterValueBoolean)other);
        }

        public bool Equals(ParameterValueBoolean other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return other.ValueBoolean.Equals(ValueBoolean);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParameterValueBoolean)) return false;
            return Equals((ParameterValueBoolean)obj);
        }

        public override int GetHashCode()
        {
            return ValueBoolean.GetHashCode();
        }

        public static bool operator ==(ParameterValueBoolean left, ParameterValueBoolean right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ParameterValueBoolean left, ParameterValueBoolean right)
        {
            return !object.Equals(left, right);
        }

        /// <summary>
        /// Gives "True" or "False", which bool.TryParse in ParametersSet reads back.
        /// </summary>
        public override string ToString()
        {
            return ValueBoolean.ToString();
        }
    }
}
