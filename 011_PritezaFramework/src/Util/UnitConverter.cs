/*
 * Converts lengths between MeasurementUnit values whose int holds a system flag in bit 20
 * (SystemMask) and a relative size in the low 20 bits (ValueMask). Within one system the value is
 * scaled by the ratio of the two sizes. Across systems it passes through each system's size-1 unit
 * and one power of UNIT_SYSTEM_COEFFICIENT.
 */
using System;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// UnitConvertor Class.
    /// </summary>
    public class UnitConverter
    {
        private UnitConverter()
        {
        }

        #region Fields

        private static readonly int SystemMask = 1048576;
        private static readonly int ValueMask = 1048575;
        public static readonly double UNIT_SYSTEM_COEFFICIENT = 25.4;
        public static readonly double POINT_TO_MILLIMETR_COEF = 0.35277777777778;
        public static readonly double POINT_PPRINTERS_TO_MILLIMETR_COEF = 0.3514598035146;

        #endregion Fields

        #region Static Methods
        private static bool IsSameSystem(MeasurementUnit from, MeasurementUnit to)
        {
            return ((int)from & SystemMask) == ((int)to & SystemMask);
        }

        /// <summary>
        /// Converts from one units to other.
        /// </summary>
        /// <param name="value">Value to covnert</param>
        /// <param name="from">Unit to covert from</param>
        /// <param name="to">Unit to convert to</param>
        /// <returns>Returns value in new units.</returns>
        public static double Convert(double value, MeasurementUnit from, MeasurementUnit to)
        {
            return !IsSameSystem(from, to) ? ConvertBetweenSystems(value, from, to) : ConvertWithinSystem(value, from, to);
        }

        private static double ConvertWithinSystem(double value, MeasurementUnit from, MeasurementUnit to)
        {
            // Example: converting from a unit of size 10 to one of size 1 multiplies by 10/1. The
            // sizes are cast to double so the ratio is not truncated.
            return value * ((double)((int)from & ValueMask) / (double)((int)to & ValueMask));
        }

        private static double ConvertBetweenSystems(double value, MeasurementUnit from, MeasurementUnit to)
        {
            int fromSystem = (int)from & SystemMask;
            int toSystem = (int)to & SystemMask;

            int baseUnit = 0;
            // fromSystem | 1 is the size-1 unit of the source system. The step is skipped when the
            // source already is that unit.
            baseUnit |= fromSystem | 1;
            double retval = value;

            if (((int)from & ValueMask) != 1)
            {
                retval = Convert(value, from, (MeasurementUnit)baseUnit);
            } 

            // The exponent is the source flag minus the target flag, so it is 1 or -1. Going from
            // the flagged system to the other multiplies by 25.4, and the reverse divides by it.
            retval *= Math.Pow(UNIT_SYSTEM_COEFFICIENT, (double)((fromSystem >> 20) - (toSystem >> 20)));

            baseUnit = 0;
            baseUnit |= toSystem | 1;

            // The result is then rescaled from the target system's size-1 unit to the requested
            // target unit.
            if (((int)to & ValueMask) != 1)
            {
                retval = Convert(retval, (MeasurementUnit)baseUnit, to);
            } 

            return retval;
        }

        #endregion Static Methods
    }
}
