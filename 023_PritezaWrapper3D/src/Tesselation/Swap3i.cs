/*
 * Holds one permutation of the positions 0, 1 and 2, with a flag set on the three odd permutations
 * (021, 102, 210). The L0, L1, L2 view swaps the first two positions of flagged ones, so it is
 * always a rotation of 0, 1, 2, which keeps a triangle's winding when its corners are read in that
 * order.
 */
namespace Priteza.Wrapper3D.Tesselation
{
    /// <summary>
    /// Order of the items after sorting three floats
    /// </summary>
    struct Swap3i
    {
        private readonly byte m_i0;
        private readonly byte m_i1;
        private readonly byte m_i2;
        private readonly byte m_reversed;

        private Swap3i( byte i0, byte i1, byte i2, bool reversed )
        {
            this.m_i0 = i0;
            this.m_i1 = i1;
            this.m_i2 = i2;
            this.m_reversed = (byte) (reversed ? 1 : 0);
        }

        public static Swap3i SWAP_012 = new Swap3i( 0, 1, 2, false );
        public static Swap3i SWAP_021 = new Swap3i( 0, 2, 1, true );
        public static Swap3i SWAP_102 = new Swap3i( 1, 0, 2, true );
        public static Swap3i SWAP_120 = new Swap3i( 1, 2, 0, false );
        public static Swap3i SWAP_201 = new Swap3i( 2, 0, 1, false );
        public static Swap3i SWAP_210 = new Swap3i( 2, 1, 0, true );

        /// <summary>
        /// Any index other than 0 or 1 yields I2.
        /// </summary>
        public byte this[int i] { get { if (i == 0) return I0; else if(i == 1) return I1; else return I2; } }
        public byte I0 { get { return this.m_i0; } }
        public byte I1 { get { return this.m_i1; } }
        public byte I2 { get { return this.m_i2; } }
        /// <summary>
        /// When reversed, the first two items are swapped (I1, I0, I2) rather than read as they are.
        /// </summary>
        public int L0 { get { return IsReversed ? I1 : I0; } }
        /// <summary>
        /// For example SWAP_021 gives L0, L1, L2 = 2, 0, 1.
        /// </summary>
        public int L1 { get { return IsReversed ? I0 : I1; } }
        public int L2 { get { return I2; } }
        public bool IsReversed { get { return this.m_reversed != 0; } }
    }
}
