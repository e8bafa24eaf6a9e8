/*
 * Ranks three floats from largest to smallest and reports the ranking as one of six Swap3i
 * permutations, whose I0, I1 and I2 are the original positions in descending order of value.
 */
namespace Priteza.Wrapper3D.Tesselation
{
    /// <summary>
    /// Sorts 
    /// </summary>
    class Sorter
    {
        /// <summary>
        /// For example Sort(1, 5, 3) fails f0 &gt; f1 and f0 &gt; f2 but passes f1 &gt; f2, giving
        /// SWAP_120: position 1, then 2, then 0. Equal values fall to the else branches.
        /// </summary>
        public static Swap3i Sort( float f0, float f1, float f2 )
        {
            if (f0 > f1)
            {
                if (f0 > f2)
                {
                    if (f1 > f2)
                    {
                        return Swap3i.SWAP_012;
                    }
                    else
                    {
                        return Swap3i.SWAP_021;
                    }
                }
                else
                {
                    return Swap3i.SWAP_201;
                }
            }
            else
            {
                if (f0 > f2)
                {
                    return Swap3i.SWAP_102;
                }
                else
                {
                    if (f1 > f2)
                    {
                        return Swap3i.SWAP_120;
                    }
                    else
                    {
                        return Swap3i.SWAP_210;
                    }
                }
            }
        }


        public static Swap3i Sort( float[] f )
        {
            return Sort( f[0], f[1], f[2] );
        }
    }
}
