/*
 * Units a price can be quoted in.
 */
namespace Priteza.Datamodel.Details
{
    public enum PriceUnits
    {
        Undefined,

        Piece,

        SqMeter,

        LinMeter,

        Meter,

        Packages,

        Liters,

        Hours,
        Minutes,

        QubicMeter,

        Inch,

        Foot,

        SqFoot,

        /// <summary>
        /// The explicit 14 skips 13, so LinFoot to Board are 15 to 18.
        /// </summary>
        QubicFoot = 14,

        LinFoot,

        Kilogram,
        Box,

        Board
    }
}
