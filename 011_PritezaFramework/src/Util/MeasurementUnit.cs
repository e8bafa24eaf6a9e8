/*
 * Metric units are powers of ten from 1 to 1000000, all below 0x100000. Every imperial unit sets
 * bit 0x100000, so testing that bit separates the two groups.
 */
namespace Priteza.Framework.Util
{
    public enum MeasurementUnit
    {
        Millimeter = 1,
        Centimeter = 10,
        Decimeter = 100,
        Meter = 1000,
        Dekameter = 10000,
        Hektometer = 100000,
        Kilometer = 1000000,

        Inch = 0x100001,
        Feet = 0x10000C,
        Yard = 0x100024,
        Furlong = 0x101EF0,
        Mile = 0x10F780
    }
}
