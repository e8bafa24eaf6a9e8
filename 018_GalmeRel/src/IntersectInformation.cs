/*
 * Holds the result of a ray/primitive hit: distance, hit point, primitive index and two
 * coordinates U and V. Equality is approximate: PrimitiveIndex must match exactly while U, V and
 * Distance may each differ by less than 1e-5, and Point is not compared.
 */
namespace GalmeRel
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout keeps the fields in declared order in memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IntersectInformation : IEquatable<IntersectInformation>
    {
        public float Distance;
        public Float3 Point;
        public uint PrimitiveIndex;
        public float U;
        public float V;
        /// <summary>
        /// Both operators box the two values and go through Equals(object), which unboxes and calls
        /// the typed Equals.
        /// </summary>
        public static bool operator ==(IntersectInformation left, IntersectInformation right)
        {
            return object.Equals(right, left);
        }

        public static bool operator !=(IntersectInformation left, IntersectInformation right)
        {
            return !object.Equals(right, left);
        }

        public override int GetHashCode()
        {
            return ((this.PrimitiveIndex.GetHashCode() + this.U.GetHashCode()) + this.V.GetHashCode()) + this.Distance.GetHashCode();
        }

        public override bool Equals(object value)
        {
            return ((value != null) && ((value is IntersectInformation) && this.Equals((IntersectInformation) value)));
        }


        /// <summary>
        /// Example: distances 2.000001 and 2.000009 differ by 8e-6, under 1e-5, so they count as
        /// equal if the other fields also match.
        /// </summary>
        public bool Equals(IntersectInformation other)
        {
            return ((((this.PrimitiveIndex == other.PrimitiveIndex) && (Math.Abs((double)(this.U - other.U)) < 1e-05)) && (Math.Abs((double)(this.V - other.V)) < 1e-05)) && (Math.Abs((double)(this.Distance - other.Distance)) < 1e-05));
        }

        /// <summary>
        /// Same test as the instance Equals, taking both values by reference so neither struct is
        /// copied.
        /// </summary>
        public static bool Equals(ref IntersectInformation right, ref IntersectInformation left)
        {
            return ((((right.PrimitiveIndex == left.PrimitiveIndex) && (Math.Abs((double)(right.U - left.U)) < 1e-05)) && (Math.Abs((double)(right.V - left.V)) < 1e-05)) && (Math.Abs((double)(right.Distance - left.Distance)) < 1e-05));
        }
    }
}
