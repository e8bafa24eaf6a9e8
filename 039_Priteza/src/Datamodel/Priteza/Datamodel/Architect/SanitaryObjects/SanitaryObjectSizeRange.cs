using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// Represents a range of sizes to use when filtering for complimentary objects in the
    /// sanitary modifications tab.
    /// </summary>
    public class SanitaryObjectSizeRange
    {
        /// <summary>
        /// Initializes a new instance of the SanitaryObjectSizeRange class.
        /// </summary>
        /// <param name="min">The minimum value of the size range (mm).</param>
        /// <param name="max">The maximum value of the size range (mm).</param>
        /// <param name="size">Which property of the sanitary object is measued.</param>
        /// <param name="round">Whether of not the value should be rounded off to the 
        /// nearest cm when comparing.</param>
        public SanitaryObjectSizeRange(uint min, uint max, SanitarySizeTypes size, bool round = true)
        {
            MinValue = min;
            MaxValue = max;
            SanitarySize = size;
            Round = round;
        }

        /// <summary>
        /// Initializes a new instance of the SanitaryObjectSizeRange class.
        /// </summary>
        /// <param name="value">The value that the range holds (mm).</param>
        /// <param name="round">Wheither or not to round off to the nearest cm
        /// when comparing.</param>
        public SanitaryObjectSizeRange(uint value, bool round = true)
        {
            OneValue = true;
            MinValue = value;
            Round = round;
        }

        /// <summary>
        /// Whether or not the value should be rounded to the nearest cm for comparison (mm).
        /// </summary>
        public bool Round { get; private set; }

        /// <summary>
        /// Whether or not the range only reach a single value and wheter it should be compaired
        /// for equality or to be in range.
        /// </summary>
        public bool OneValue { get; private set; }

        /// <summary>
        /// The minimum value of the range (mm).
        /// </summary>
        public uint MinValue { get; private set; }

        /// <summary>
        /// The maximum value of the range (mm).
        /// </summary>
        public uint MaxValue { get; private set; }

        /// <summary>
        /// Which sanitary property the range is a measure of.
        /// </summary>
        public SanitarySizeTypes SanitarySize { get; private set; }

        /// <summary>
        /// Returns a user friendly representation of the range always displayed in cm.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // When rounding, the stored values are printed as they are; otherwise mm are shown as
            // cm to one decimal, 1235 giving 123.5.
            if (Round)
            {
                if (OneValue)
                    return MinValue.ToString();
                else
                    return string.Format("{0}-{1}", MinValue, MaxValue);
            }
            else
            {
                string minValue = Math.Round((double)MinValue / 10, 1).ToString();

                string maxValue = Math.Round((double)MaxValue / 10, 1).ToString();

                if (OneValue)
                    return minValue;
                else
                    return string.Format("{0}-{1}", minValue, maxValue);
            }
        }

        /// <summary>
        /// Compares two values to see if one is within range or simply equal to another.
        /// </summary>
        /// <param name="value">The value to compare (mm)</param>
        /// <returns>True if the range is or contains the value, false otherwise.</returns>
        public bool Contains(uint value)
        {
            // For a single value MaxValue is 0, so only the equality test can match.
            return (value >= MinValue && value <= MaxValue) ||
                    (OneValue && value == MinValue);
        }


        public static List<ISanitary> FilterBySize(List<ISanitary> elements, SanitaryObjectSizeRange range, SanitarySizeTypes sizeType) 
        {
            var retValue = new List<ISanitary>();

            // try and cast to cabinet
            foreach (var sanitary in elements)
            {
                double propValue = double.NaN;
                IDMObjectData idmObject;
                if ((idmObject = sanitary as IDMObjectData) != null)
                {
                    // Catalogue objects may give either a single value or a From/To range; a
                    // single value gives a range of width zero.
                    var range1 = IDMSizeHelper.GetIDMShapeParameter(idmObject, sizeType);
                    if (range1 != null)
                    {
                        uint idmFromSize = 0;
                        uint idmToSize = 0;
                        if (range1.From == null || range1.To == null)
                        {
                            // With rounding, mm are turned into whole cm, 1234 giving 123, before
                            // comparing with the range.
                            idmFromSize = range.Round ? (uint)Math.Round((double)range1.Value / 10, 0) : (uint)range1.Value;
                            idmToSize = range.Round ? (uint)Math.Round((double)range1.Value / 10, 0) : (uint)range1.Value;
                        }
                        else
                        {
                            idmFromSize = range.Round ? (uint)Math.Round((double)range1.From / 10, 0) : (uint)range1.From;
                            idmToSize = range.Round ? (uint)Math.Round((double)range1.To / 10, 0) : (uint)range1.To;
                        }

                        // A single wanted value matches a catalogue range that contains it.
                        if (range.OneValue && idmFromSize <= range.MinValue && idmToSize >= range.MinValue)
                        {
                            retValue.Add(sanitary);
                        }
                        // A wanted range matches only when the catalogue range starts exactly at
                        // MinValue and ends at or below MaxValue.
                        if (!range.OneValue && idmFromSize == range.MinValue && idmToSize <= range.MaxValue)
                        {
                            retValue.Add(sanitary);
                        }
                    }
                }
                else
                {
                    // Other size types leave propValue as NaN, which fails every comparison, so
                    // such objects are never added.
                    if (sizeType == SanitarySizeTypes.Width)
                    {
                        propValue = range.Round ?
                            (uint)Math.Round((double)sanitary.Width / 10, 0) : sanitary.Width;
                    }
                    else if (sizeType == SanitarySizeTypes.Thickness)
                    {
                        propValue = range.Round ? (uint)Math.Round((double)sanitary.Thickness / 10, 0) : sanitary.Thickness;
                    }
                    else if (sizeType == SanitarySizeTypes.Height)
                    {
                        propValue = range.Round ? (uint)Math.Round((double)sanitary.Height / 10, 0) : sanitary.Height;
                    }

                    // else-if keeps an object from being added twice.
                    if (range.OneValue && propValue == range.MinValue)
                    {
                        retValue.Add(sanitary);
                    }
                    else if (propValue >= range.MinValue && propValue <= range.MaxValue)
                    {
                        retValue.Add(sanitary);
                    }
                }
            }
            return retValue;
        }
    }
}
