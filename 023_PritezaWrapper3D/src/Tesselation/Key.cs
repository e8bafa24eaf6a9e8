/*
 * An unordered pair of 16-bit indexes used as a hash key: Equals accepts the two indexes in either
 * order.
 */
using System;

namespace Priteza.Wrapper3D.Tesselation
{
    /// <summary>
    /// The key to the hash
    /// </summary>
    class Key
    {
        private readonly UInt16 i0;
        private readonly UInt16 i1;

        public Key(UInt16 i0, UInt16 i1)
        {
            this.i0 = i0;
            this.i1 = i1;
        }

        public UInt16 I0 { get { return this.i0; } }
        public UInt16 I1 { get { return this.i1; } }

        public override bool Equals(object obj)
        {
            Key key = obj as Key;
            if (key == null)
                return false;

            return I0 == key.I0 && I1 == key.I1 || I0 == key.I1 && I1 == key.I0;
        }

        /// <summary>
        /// Adding the two hashes is symmetric, so (3, 5) and (5, 3), which Equals treats as equal,
        /// always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return I0.GetHashCode() + I1.GetHashCode();
        }
    }
}
