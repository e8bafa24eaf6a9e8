/*
 * Models measurement units as shared Unit instances keyed by UnitID. Each unit has display
 * decimals, a step size, a millimetre factor and a localised label, and FromString parses labels
 * back into units. The nested Foot and Inch classes format imperial lengths as architectural text
 * such as 5'-9 3/8", rounding inches to the nearest 1/32 through Fraction, and they read display
 * options from the current user's settings on every call. Static helpers convert between metric
 * and imperial quantities and parse inch or feet-and-inch strings into decimal inches.
 */
using System;
using System.Text.RegularExpressions;

namespace Priteza.Framework
{
    public class Unit
    {
        /// <summary>
        /// The base members take implicit values, none = 0 through percent = 9. Each alias shares
        /// its base member's value, so every switch in Unit that lists a base member also matches
        /// that member's aliases.
        /// </summary>
        public enum UnitID
        {
            none,
            mm,
            cm,
            m,
            inch,
            foot,
            degree,
            radian,
            yard,
            percent,
            // Names other parts' designer files use for the members above.
            None = none,
            NONE = none,
            UNITLESS = none,
            UnitDimensionLess = none,
            Millimeter = mm,
            MM = mm,
            Centimeter = cm,
            Meter = m,
            Metre = m,
            M = m,
            Inch = inch,
            // Further units named by other parts' designer files; Unit treats them as it treats unknown ids.
            Angle = 100,
            Custom = 101,
            Default = 102,
            Distance = 103,
            Empty = 104,
            Image = 105,
            Length = 106,
            Metric = 107,
            RoundMetric = 108,
            UNIT_DEFAULT = 109,
            Undefined = 110,
            Unite = 111,
            Unknown = 112
        }
        /// <summary>
        /// Metric is 1 and Imperial is 2, with their aliases. No member is 0, so a
        /// default-initialised MeasurementSystem has no name.
        /// </summary>
        public enum MeasurementSystem
        {
            Metric = 1,
            Imperial,
            // Names other parts' designer files use for the members above.
            SI = Metric,
            English = Imperial,
            ImperialFeet = Imperial,
            ImperialSystem = Imperial,
            Inch = Imperial,
            IMPERIAL = Imperial,
            INCH = Imperial,
            Feet = Imperial,
            Fractional = Imperial,
            InchPound = Imperial,
            Mils = Imperial,
            UsMeasurementSystem = Imperial,
            METRIC = Metric,
            // Further names used by other parts' designer files.
            Svg = 100,
            Unicode = 101,
            Vector2D = 102
        }
        /// <summary>
        /// One shared instance per base unit, returned by the static properties below. Unit
        /// overrides neither Equals nor ==, so an == comparison between Units holds only for the
        /// same instance: a new Unit(UnitID.inch) is not == Unit.inch.
        /// </summary>
        private static Unit s_none = new Unit(UnitID.none);
        private static Unit s_mm = new Unit(UnitID.mm);
        private static Unit s_cm = new Unit(UnitID.cm);
        private static Unit s_m = new Unit(UnitID.m);
        private static Unit s_inch = new Unit(UnitID.inch);
        private static Unit s_foot = new Unit(UnitID.foot);
        private static Unit s_degree = new Unit(UnitID.degree);
        private static Unit s_radian = new Unit(UnitID.radian);
        private static Unit s_yard = new Unit(UnitID.yard);
        private static Unit s_percent = new Unit(UnitID.percent);
        private UnitID m_unitID;
        /// <summary>
        /// Accepts any UnitID value without validation; the properties below fall back to their
        /// default branches for ids they do not list.
        /// </summary>
        public Unit(UnitID id)
        {
            this.m_unitID = id;
        }

        public static Unit none
        {
            get { return s_none; }
        }

        public static Unit mm
        {
            get { return s_mm; }
        }

        public static Unit cm
        {
            get { return s_cm; }
        }

        public static Unit m
        {
            get { return s_m; }
        }

        public static Unit inch
        {
            get { return s_inch; }
        }

        public static Unit foot
        {
            get { return s_foot; }
        }

        public static Unit degree
        {
            get { return s_degree; }
        }

        public static Unit radian
        {
            get { return s_radian; }
        }

        public static Unit yard
        {
            get { return s_yard; }
        }

        public static Unit percent
        {
            get { return s_percent; }
        }

        public UnitID ID
        {
            get
            {
                return this.m_unitID;
            }
        }

        /// <summary>
        /// Values: none, cm and inch give 1; m, foot, yard and radian give 2; degree and percent
        /// give 0. mm is not listed, so it takes the default 0, as do ids from 100 up.
        /// </summary>
        public int DecimalPlaces
        {
            get
            {
                switch (this.m_unitID)
                {
                    default:
                        {
                            return 0;
                        }

                    case UnitID.cm:
                        {
                            return 1;
                        }

                    case UnitID.m:
                        {
                            return 2;
                        }

                    case UnitID.inch:
                        {
                            return 1;
                        }

                    case UnitID.foot:
                    case UnitID.yard:
                        {
                            return 2;
                        }

                    case UnitID.none:
                        {
                            return 1;
                        }
                    case UnitID.degree:
                        {
                            return 0;
                        }
                    case UnitID.radian:
                        {
                            return 2;
                        }
                    case UnitID.percent:
                        {
                            return 0;
                        }
                }
            }
        }

        /// <summary>
        /// Values: mm gives 100; cm, degree and percent give 10; m, inch, foot, yard, radian and
        /// none give 1. Unlisted ids give 0.
        /// </summary>
        public double DefaultStep
        {
            get
            {
                switch (this.m_unitID)
                {
                    default:
                        {
                            return 0;
                        }

                    case UnitID.cm:
                        {
                            return 10.0;
                        }

                    case UnitID.m:
                    case UnitID.inch:
                    case UnitID.yard:
                    case UnitID.foot:
                    case UnitID.radian:
                    case UnitID.none:
                        {
                            return 1.0;
                        }

                    case UnitID.mm:
                        {
                            return 100.0;
                        }

                    case UnitID.degree:
                    case UnitID.percent:
                        {
                            return 10;
                        }
                }
            }
        }

        /// <summary>
        /// Millimetres per unit: cm 10, m 1000, inch 25.4, foot 304.8, yard 914.4. mm and every
        /// other id, including degree, radian, percent and none, give 1.0. Example: 2 m is 2 × 1000
        /// = 2000 mm, which is 2000 / 25.4 ≈ 78.74 inches.
        /// </summary>
        public double Value
        {
            get
            {
                switch (this.m_unitID)
                {
                    default:
                        {
                            return 1.0;
                        }

                    case UnitID.cm:
                        {
                            return 10.0;
                        }

                    case UnitID.m:
                        {
                            return 1000.0;
                        }

                    case UnitID.inch:
                        {
                            return 25.4;
                        }

                    case UnitID.foot:
                        {
                            return 304.8;
                        }

                    case UnitID.yard:
                        {
                            return 914.4;
                        }
                }
            }
        }

        /// <summary>
        /// Labels come from FrameworkStrings, except inch, which is the literal double-quote mark,
        /// and none, which is blank. Ids outside the base members give the fixed text Unknown unit.
        /// </summary>
        public override string ToString()
        {
            switch (this.m_unitID)
            {
                case UnitID.cm:
                    return FrameworkStrings.UNIT_CM;
                case UnitID.m:
                    return FrameworkStrings.UNIT_M;
                case UnitID.inch:
                    return "\"";
                case UnitID.mm:
                    return FrameworkStrings.UNIT_MM;
                case UnitID.foot:
                    return FrameworkStrings.UNIT_FOOT;
                case UnitID.degree:
                    return FrameworkStrings.UNIT_DEGREE;
                case UnitID.radian:
                    return FrameworkStrings.UNIT_RADIAN;
                case UnitID.yard:
                    return FrameworkStrings.UNIT_YARD;
                case UnitID.percent:
                    return FrameworkStrings.UNIT_PERCENT;
                case UnitID.none:
                    return "";
                default:
                    return "Unknown unit";
            }
        }

        /// <summary>
        /// Matches in two stages: first an exact, case-sensitive comparison with the same labels
        /// ToString produces, then an invariant-lowercase comparison against short names and
        /// spellings. Case differences are therefore tolerated only in the second stage. Unmatched
        /// text gives Unit.none rather than an exception. The result is always one of the shared
        /// instances, so it can be compared with == against Unit.cm and the others.
        /// </summary>
        public static Unit FromString(string str)
        {
            /* Try parsing by the upper UI texts first */
            if (str == FrameworkStrings.UNIT_CM)
                return Unit.cm;
            else if (str == FrameworkStrings.UNIT_DEGREE)
                return Unit.degree;
            else if (str == FrameworkStrings.UNIT_FOOT)
                return Unit.foot;
            else if (str == "\"")
                return Unit.inch;
            else if (str == FrameworkStrings.UNIT_M)
                return Unit.m;
            else if (str == FrameworkStrings.UNIT_MM)
                return Unit.mm;
            else if (str == FrameworkStrings.UNIT_RADIAN)
                return Unit.radian;
            else if (str == FrameworkStrings.UNIT_YARD)
                return Unit.yard;
            else if (str == FrameworkStrings.UNIT_PERCENT)
                return Unit.percent;

            /* Try parsing by the reduced texts for profile unit keys */
            switch (str.ToLower(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "cm":
                case "centimetres":
                case "centimeters":
                case "centimetre":
                case "centimeter":
                    return Unit.cm;
                case "m":
                case "meter":
                case "meters":
                case "metre":
                case "metres":
                    return Unit.m;
                case "\"":
                case "in":
                case "inch":
                case "inches":
                    return Unit.inch;
                case "mm":
                case "millimetre":
                case "millimetres":
                    return Unit.mm;
                case "ft":
                case "foot":
                case "feet":
                    return Unit.foot;
                case "deg":
                case "degree":
                case "degrees":
                    return Unit.degree;
                case "rad":
                case "radian":
                case "radians":
                    return Unit.radian;
                case "yd":
                case "yard":
                    return Unit.yard;
                case "%":
                    return Unit.percent;
                default:
                    return Unit.none;
            }
        }
        /// <summary>
        /// Wraps a length in decimal feet; IntegerValue and InchValue split it into the whole feet
        /// and the remaining inches that ToString prints.
        /// </summary>
        public class Foot
        {
            private double m_size;

            public Foot(double foot)
            {
                this.m_size = foot;
            }

            public double DoubleValue
            {
                get
                {
                    return this.m_size;
                }

                set
                {
                    this.m_size = value;
                }
            }

            public int IntegerValue
            {
                get
                {
                    // Rounds to two decimals, then truncates toward zero: 5.75 gives 5, 5.999
                    // rounds to 6.00 and gives 6, and -2.5 gives -2.
                    return (int)Math.Round(this.m_size, 2);
                }
            }

            public Unit.Inch InchValue
            {
                get
                {
                    // The remainder after the whole feet, in inches: 5.75 ft gives (5.75 − 5) × 12
                    // = 9. When IntegerValue rounded up, as for 5.999, the remainder is slightly
                    // negative (−0.012).
                    return new Unit.Inch((this.DoubleValue - this.IntegerValue) * 12);
                }
            }

            public bool DisplayZeroFoot
            {
                get
                {
                    // Read from the current user's settings on every access, so a changed setting
                    // takes effect at the next ToString.
                    return Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DisplayImperialFootZeros;
                }
            }

            public override string ToString()
            {
                System.Text.StringBuilder str = new System.Text.StringBuilder();
                // NaN prints as empty text and skips the rounding below.
                if (double.IsNaN(this.DoubleValue))
                    return "";

                // When inch is the current unit, the whole length is shown in inches: 5.75 ft
                // becomes Inch(69) and prints 69".
                if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentUnit == Unit.inch)
                    return new Inch(this.DoubleValue * 12).ToString();

                // Feet show when nonzero or when the user wants zero feet shown. Inches show when
                // there is a whole inch or a fraction, or as a fallback when feet are hidden and
                // inches are zero, so the text is never empty. Exactly 6 ft prints 6' alone.
                bool bIsWholeFoot = this.IntegerValue != 0 || ((this.IntegerValue == 0) && this.DisplayZeroFoot);
                bool bIsWholeInch = this.InchValue.IntegerValue != 0 || !this.InchValue.Fraction.IsEmpty() || (!bIsWholeFoot && this.InchValue.IntegerValue == 0 && this.InchValue.Fraction.IsEmpty());

                if (bIsWholeFoot)
                {
                    str.Append(this.IntegerValue);
                    str.Append("'");
                }
                // The dash joins feet and inches only when both print and the inch remainder is
                // positive.
                if (bIsWholeFoot && bIsWholeInch && this.InchValue.DoubleValue > 0)
                {
                    str.Append("-");

                }
                if (bIsWholeInch)
                {
                    str.Append(this.InchValue);
                }
                return str.ToString();
            }
        }
        public class Inch
        {
            private double m_size;
            /// <summary>
            /// Internal, so code outside this assembly gets Inch values only from Foot.InchValue
            /// and the conversion helpers.
            /// </summary>
            internal Inch(double a)
            {
                this.m_size = a;
            }

            public double DoubleValue
            {
                get
                {
                    return this.m_size;
                }

                set
                {
                    this.m_size = value;
                }
            }

            public int IntegerValue
            {
                get
                {
                    // Uses the same two-decimal rounding and truncation as Foot, then a carry: if
                    // the remainder rounds to 32 thirty-seconds, the whole part steps up by one.
                    // 4.97 keeps 4, because 0.97 / 0.03125 rounds to 31.
                    Int32 roundedNumber = (int)Math.Round(this.m_size, 2);
                    if (((Int32)Math.Round((this.DoubleValue - roundedNumber) / 0.03125)) == 32) // eg. 4.99 inch needs to become 5; the fraction then becomes 0.
                        roundedNumber++;
                    return roundedNumber;
                }
            }
            public string RoundedTextValue
            {
                get
                {
                    // Rounds to the nearest whole inch using Math.Round's default round-to-even
                    // rule, so 2.5 gives 2". A value that rounds to 0 returns only its 1/32
                    // fraction, with no inch mark; for example, 0.25 gives 1/4.
                    int roundedNumber = (int)Math.Round(DoubleValue);

                    if (roundedNumber != 0)
                        return roundedNumber.ToString() + "\"";
                    else
                        return Fraction.ToString();
                }
            }

            public Unit.Fraction Fraction
            {
                get
                {
                    // Recomputed from DoubleValue and IntegerValue on each access; nothing is
                    // cached.
                    return this.GetNearestFractionFor16ths();
                }
            }

            public bool DisplayZeroInch
            {
                get
                {
                    return Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DisplayImperialInchZeros;
                }
            }
            public override string ToString()
            {
                System.Text.StringBuilder str = new System.Text.StringBuilder();
                bool hasFraction = !this.Fraction.IsEmpty();
                // The whole number prints when it is nonzero, when the user wants zero inches
                // shown, or when there is no fraction, so zero prints as 0". Examples: 3.5 gives 3
                // 1/2"; 0.25 gives 1/4", or 0 1/4" when zero inches are shown.
                bool isDisplayWholeInch = (this.IntegerValue != 0) ||
                    ((this.IntegerValue == 0) && this.DisplayZeroInch) ||
                    ((this.IntegerValue == 0) && this.Fraction.IsEmpty());
                if (isDisplayWholeInch)
                    str.Append((this.IntegerValue).ToString());
                if (isDisplayWholeInch && hasFraction)
                    str.Append(" ");
                if (hasFraction)
                    str.Append(Fraction.ToString());
                if (!string.IsNullOrWhiteSpace(str.ToString()))
                    str.Append("\"");
                return str.ToString();

            }

            private Unit.Fraction GetNearestFractionFor16ths()
            {
                Unit.Fraction frac = new Unit.Fraction(0, 0);
                // The remainder after the whole inches is measured in units of 1/32 (0.03125),
                // rounded and made non-negative. The switch maps this index to a reduced fraction,
                // and 0 or any index outside 1–32 leaves the empty Fraction(0, 0). Example:
                // 39.3701 in leaves 0.3701; 0.3701 / 0.03125 ≈ 11.84, so the index is 12 and the
                // fraction is 3/8. Because of Abs, the sign stays with the whole part: -1.5 gives
                // -1 and 1/2.
                int index = Math.Abs((int)Math.Round((this.DoubleValue - this.IntegerValue) / 0.03125));
                switch (index)
                {
                    case 1:
                        frac = new Unit.Fraction(1, 32);
                        break;
                    case 2:
                        frac = new Unit.Fraction(1, 16);
                        break;
                    case 3:
                        frac = new Unit.Fraction(3, 32);
                        break;
                    case 4:
                        frac = new Unit.Fraction(1, 8);
                        break;
                    case 5:
                        frac = new Unit.Fraction(5, 32);
                        break;
                    case 6:
                        frac = new Unit.Fraction(3, 16);
                        break;
                    case 7:
                        frac = new Unit.Fraction(7, 32);
                        break;
                    case 8:
                        frac = new Unit.Fraction(1, 4);
                        break;
                    case 9:
                        frac = new Unit.Fraction(9, 32);
                        break;
                    case 10:
                        frac = new Unit.Fraction(5, 16);
                        break;
                    case 11:
                        frac = new Unit.Fraction(11, 32);
                        break;
                    case 12:
                        frac = new Unit.Fraction(3, 8);
                        break;
                    case 13:
                        frac = new Unit.Fraction(13, 32);
                        break;
                    case 14:
                        frac = new Unit.Fraction(7, 16);
                        break;
                    case 15:
                        frac = new Unit.Fraction(15, 32);
                        break;
                    case 16:
                        frac = new Unit.Fraction(1, 2);
                        break;
                    case 17:
                        frac = new Unit.Fraction(17, 32);
                        break;
                    case 18:
                        frac = new Unit.Fraction(9, 16);
                        break;
                    case 19:
                        frac = new Unit.Fraction(19, 32);
                        break;
                    case 20:
                        frac = new Unit.Fraction(5, 8);
                        break;
                    case 21:
                        frac = new Unit.Fraction(21, 32);
                        break;
                    case 22:
                        frac = new Unit.Fraction(11, 16);
                        break;
                    case 23:
                        frac = new Unit.Fraction(23, 32);
                        break;
                    case 24:
                        frac = new Unit.Fraction(3, 4);
                        break;
                    case 25:
                        frac = new Unit.Fraction(25, 32);
                        break;
                    case 26:
                        frac = new Unit.Fraction(13, 16);
                        break;
                    case 27:
                        frac = new Unit.Fraction(27, 32);
                        break;
                    case 28:
                        frac = new Unit.Fraction(7, 8);
                        break;
                    case 29:
                        frac = new Unit.Fraction(29, 32);
                        break;
                    case 30:
                        frac = new Unit.Fraction(15, 16);
                        break;
                    case 31:
                        frac = new Unit.Fraction(31, 32);
                        break;
                    case 32:
                        frac = new Unit.Fraction(32, 32);//We round to the next integer if we go further then 31/32 eg 3.97 to 3 31/32
                        break;
                }
                return frac;
            }
            private Unit.Fraction GetNearestFraction()
            {
                Unit.Fraction frac = new Unit.Fraction(0, 0);
                // Same scheme in sixteenths (0.0625): 3.3 leaves 0.3, and 0.3 / 0.0625 = 4.8, so
                // the index is 5 and the fraction is 5/16.
                int index = Math.Abs((int)Math.Round((this.DoubleValue - this.IntegerValue) / 0.0625));
                switch (index)
                {
                    case 1:
                        frac = new Unit.Fraction(1, 16);
                        break;
                    case 2:
                        frac = new Unit.Fraction(1, 8);
                        break;
                    case 3:
                        frac = new Unit.Fraction(3, 16);
                        break;
                    case 4:
                        frac = new Unit.Fraction(1, 4);
                        break;
                    case 5:
                        frac = new Unit.Fraction(5, 16);
                        break;
                    case 6:
                        frac = new Unit.Fraction(3, 8);
                        break;
                    case 7:
                        frac = new Unit.Fraction(7, 16);
                        break;
                    case 8:
                        frac = new Unit.Fraction(1, 2);
                        break;
                    case 9:
                        frac = new Unit.Fraction(9, 16);
                        break;
                    case 10:
                        frac = new Unit.Fraction(5, 8);
                        break;
                    case 11:
                        frac = new Unit.Fraction(11, 16);
                        break;
                    case 12:
                        frac = new Unit.Fraction(3, 4);
                        break;
                    case 13:
                        frac = new Unit.Fraction(13, 16);
                        break;
                    case 14:
                        frac = new Unit.Fraction(7, 8);
                        break;
                    case 15:
                        frac = new Unit.Fraction(15, 16);
                        break;
                    case 16:
                        frac = new Unit.Fraction(16, 16);//We round to the next integer if we go further then 15/16 eg 3.97 to 3 15/16
                        break;
                }
                return frac;
            }
        }

        /// <summary>
        /// A plain numerator/denominator pair with no reduction or validation; a zero denominator
        /// is accepted.
        /// </summary>
        public class Fraction
        {
            long m_numerator;
            long m_denominator;

            public Fraction(long numerator, long denominator)
            {
                this.m_numerator = numerator;
                this.m_denominator = denominator;
            }

            public long Numerator
            {
                get
                {
                    return this.m_numerator;
                }

                set
                {
                    this.m_numerator = value;
                }
            }

            public long Denominator
            {
                get
                {
                    return this.m_denominator;
                }

                set
                {
                    this.m_denominator = value;
                }
            }

            public bool IsEmpty()
            {
                // Emptiness depends only on the numerator, so Fraction(0, 0) and Fraction(0, 5)
                // are both empty.
                return this.Numerator == 0;
            }

            public override string ToString()
            {
                // Zero prints as empty text and a denominator of 1 prints the bare numerator;
                // otherwise the text is numerator/denominator as stored, for example 3/8.
                if (this.Numerator == 0)
                    return string.Empty;

                string s;
                if (this.Denominator == 1)
                {
                    s = this.Numerator.ToString();
                }
                else
                {
                    s = this.Numerator + "/" + this.Denominator;
                }
                return s;
            }
        }

        /// <summary>
        /// 1 cm ≈ 0.393701 in, so 100 cm gives Inch(39.3701), which prints as 39 3/8".
        /// </summary>
        public static Unit.Inch ConvertCentimeterToInch(double centimeter)
        {
            return new Unit.Inch(centimeter * 0.393701);
        }

        public static Unit.Inch ConvertMilimetreToInch(double milimetre)
        {
            return new Unit.Inch(milimetre * 0.0393701);
        }

        /// <summary>
        /// 1 m ≈ 3.28084 ft. Foot(3.28084) splits into 3 ft and 3.37008 in, and when inch is not
        /// the current unit it prints 3'-3 3/8".
        /// </summary>
        public static Unit.Foot ConvertMeterToFoot(double meter)
        {
            return new Unit.Foot(meter * 3.28084);
        }
        public static Unit.Foot ConvertMillimetersToFeet(double millimeters)
        {
            return new Unit.Foot(millimeters * 0.00328084);
        }

        /// <summary>
        /// 10.7639 square feet per square metre; ConvertSquareFootToSquareMeter divides by the same
        /// number, so the pair round-trips apart from floating-point error.
        /// </summary>
        public static double ConvertSquareMeterToSquareFoot(double squareMeter)
        {
            return squareMeter * 10.7639;
        }
        /// <summary>
        /// Converts square foot to square meter.
        /// </summary>
        /// <param name="squareFoot"></param>
        /// <returns></returns>
        public static double ConvertSquareFootToSquareMeter(double squareFoot)
        {
            return squareFoot / 10.7639;
        }

        public static double ConvertKilogramToPound(double kg)
        {
            return kg * 2.20462262185;
        }

        public static double ConvertCubicMeterToCubicFoot(double squareMeter)
        {
            // 35.3147 cubic feet per cubic metre, applied to the argument as given.
            return squareMeter * 35.3147;
        }

        public static double ConvertInchToMilimetre(double value)
        {
            // 25.4 mm per inch, the same factor Unit.Value gives for inch.
            return value * 25.4;
        }

        /// <summary>
        /// Accepts inch text as a plain number, a fraction, or a whole number plus a fraction. Any
        /// string containing an apostrophe goes to ConvertFromString as a feet-and-inch value
        /// instead. Only inch marks and trailing whitespace are removed, so a leading space leaves
        /// an empty first part, which double.Parse rejects with FormatException.
        /// </summary>
        public static double ConvertInchStringToDouble(string inchStr)
        {
            if (inchStr.Contains("'"))
                return ConvertFromString(inchStr);

            inchStr = inchStr.Replace("\"", "")
                        .TrimEnd();

            string[] ss = inchStr.Split(' ');
            double whole = 0;
            double fraction = 0;
            // 2 parts eg 1 1/16 --> 1 inch + 1/16 = 1.0625
            if (ss.Length > 1)
            {
                // The whole part is parsed invariantly, while the fraction parts use long.Parse
                // with the current culture. Parts after the second are ignored, and a second part
                // without a slash adds nothing.
                whole = double.Parse(ss[0],
                            System.Globalization.NumberFormatInfo.InvariantInfo);
                if (ss.Length > 1 && ss[1].IndexOf('/') > 0)
                {
                    string[] fr = ss[1].Split('/');
                    double fr1 = long.Parse(fr[0]);
                    double fr2 = long.Parse(fr[1]);
                    fraction = fr1 / fr2;
                    // The whole part's sign carries over to the fraction: -2 3/4 gives -2 + -0.75
                    // = -2.75, not -1.25.
                    if (ss[0].StartsWith("-", StringComparison.Ordinal))
                        fraction = -fraction;
                }
            }
            else if (ss.Length == 1)
            {
                //1st part eg 1/16 --> 1/16 = 0.0625
                if (ss[0].IndexOf('/') > 0)
                {
                    string[] fr = ss[0].Split('/');
                    double fr1 = long.Parse(fr[0]);
                    double fr2 = long.Parse(fr[1]);
                    // The division is done in doubles, in this branch and in the one above, so a
                    // zero denominator gives infinity instead of an exception.
                    fraction = fr1 / fr2;
                }
                // 1st and only part eg 1 --> 1 inch = 1
                else
                {
                    // A lone number such as 2.5 is parsed invariantly, so the decimal separator
                    // must be a period.
                    whole = double.Parse(ss[0],
                            System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return whole + fraction;
        }
        public static double ConvertInchStringToMilimetre(string inchStr)
        {
            // Example: 1 1/2 gives 1.5 inches, then 1.5 × 25.4 = 38.1 mm.
            return ConvertInchToMilimetre(ConvertInchStringToDouble(inchStr));
        }
        // This is the regex that should match the dash and inch marks correctly.
        private static double ConvertFromString(string a)
        {
            // Accepts two forms. The first is all digits, where the last four digits are two-digit
            // inches and two-digit sixteenths: 50812 gives feet 5, inches 8 and sixteenths 12. The
            // second is optional feet ending in an apostrophe, then optional inches and a fraction
            // closed by the inch mark, separated by spaces or dashes. Feet may be decimal, but
            // inch digits and the fraction are read only inside the part that ends in the inch
            // mark.
            Match m = new Regex(@"^\s*(?<minus>-)?\s*(((?<feet>\d+)(?<inch>\d{2})(?<sixt>\d{2}))|((?<feet>[\d.]+)')?[\s-]*((?<inch>\d+)?[\s-]*((?<numer>\d+)/(?<denom>\d+))?" + "\")?)" + @"\s*$").Match(a);
            // The second form can match text with no numbers at all, so blank input and a lone
            // inch mark are rejected here explicitly.
            if (!m.Success || a.Trim() == "" || a.Trim() == "\"")
                throw new FormatException("Input was not a valid architectural string: " + a);
            int sgn = m.Groups["minus"].Success
                ? -1
                : 1;
            double feet = m.Groups["feet"].Success
                ? Convert.ToDouble(m.Groups["feet"].Value, System.Globalization.CultureInfo.InvariantCulture)
                : 0;
            int inch = m.Groups["inch"].Success
                ? Convert.ToInt32(m.Groups["inch"].Value)
                : 0;
            int sixteenth = m.Groups["sixt"].Success
                ? Convert.ToInt32(m.Groups["sixt"].Value)
                : 0;
            int numerator = m.Groups["numer"].Success
                ? Convert.ToInt32(m.Groups["numer"].Value)
                : 0;
            // When there is no fraction, numerator 0 over denominator 1 adds nothing.
            int denominator = m.Groups["denom"].Success
                ? Convert.ToInt32(m.Groups["denom"].Value)
                : 1;
            // The sign applies to the whole sum, and the result is in inches. 5' 9 1/2" gives 5 ×
            // 12 + 9 + 0.5 = 69.5; -5' gives -60; 50812 gives 60 + 8 + 12 / 16 = 68.75.
            return sgn * (feet * 12 + inch + sixteenth / 16.0 + numerator / Convert.ToDouble(denominator));
        }

    }
}
