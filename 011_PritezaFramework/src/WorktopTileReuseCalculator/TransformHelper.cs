namespace Priteza.Framework.WorktopTileReuseCalculator
{
    /// <summary>
    /// How the tile picture continues from a worktop edge onto the next region: not at all,
    /// straight on, turned to the left, turned downwards, or reversed.
    /// </summary>
    internal static class TransformHelper
    {
        /// <summary>
        /// The side kinds of a worktop region: its edges are classed by their angle to the edge along
        /// the backsplash (GetStretchTypes), and a strip along an edge is searched in the opposite
        /// direction (FindWorktopRegion). The pieces name the same values as sides: the wall side and
        /// the zero grain edge are Straight, the column side and the 90 grain edge are Reverse, the
        /// two ends (left/right backsplash, XYZ/YYY) are StretchLeft and StretchDown.
        /// </summary>
        internal enum StretchType
        {
            None,
            Straight,
            StretchLeft,
            StretchDown,
            Reverse,
            ZERO = Straight,
            WallSide = Straight,
            _90 = Reverse,
            ColumnSide = Reverse,
            XYZ = StretchLeft,
            RightBacksplash = StretchLeft,
            YYY = StretchDown,
            LeftBacksplash = StretchDown
        }
    }
}
