/*
 * Pairs a name with an IParameterValue and gives the pair value equality. Name is fixed by the
 * constructor, while Value can be reassigned, and ParametersSet does so in place when a name is
 * set again. Two parameters are equal when their names match ordinally and their values are equal
 * by the value's own Equals, with two null values counting as equal.
 */
using System;
using System.Diagnostics;

namespace Priteza.JALRILIO.Parameters
{
    /// <summary>
    /// Name-value parameter.
    /// </summary>
    [DebuggerDisplay("{Name}; {Value}")]
    public sealed class Parameter : IEquatable<Parameter>
    {
        public string Name { get; private set; }
        public IParameterValue Value { get; set; }

        public Parameter(string name, IParameterValue value)
        {
            Name = name;
            Value = value;
        }

        public static bool operator ==(Parameter a, Parameter b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(Parameter a, Parameter b)
        {
            return !(a == b);
        }

        #region Object Overrides

        public bool Equals(Parameter other)
        {
            if (other is null) return false;
            if (Name != other.Name) return false;

            return Value is null ? other.Value is null : Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(Parameter)) return false;
            return Equals((Parameter)obj);
        }


        public override int GetHashCode()
        {
            // The multiply binds tighter than ^, so the result is (valueHash * 397) ^ nameHash.
            // For example, hashes 1 and 2 give 397 ^ 2 = 399, and a null value and null name give
            // 0. Because Value is settable, the hash follows the current value.
            return (Value != null ? Value.GetHashCode() : 0) * 397 ^ (Name != null ? Name.GetHashCode() : 0);
        }
        #endregion
    }
}
