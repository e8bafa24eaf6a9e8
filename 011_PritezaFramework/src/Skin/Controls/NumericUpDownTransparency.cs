/*
 * A numeric up-down preset for transparency percentages: range 0 to 100, step 10, no unit and no
 * unit label. It uses its own increment choice lists instead of those from the unit settings.
 * ListIncrementTransparency supplies the percentage steps, and ListIncrementImperialTransparency
 * is assigned as the imperial-system list of inch strings.
 */
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public sealed class NumericUpDownTransparency : NumericUpDownEx
    {
        #region Constructors (1) 

        public NumericUpDownTransparency()
        {
            // All presets are set in the constructor, so a caller or the designer can still
            // override any of them afterwards.
            UnitID = Unit.UnitID.none;
            Increment = 10;
            Minimum = 0;
            Maximum = 100;

            ListIncrement = NumericUpDownTransparency.ListIncrementTransparency;
            ListIncrementForImperialSystem = NumericUpDownTransparency.ListIncrementImperialTransparency;

            VisibleButtons = true;
            VisibleIncrementButton = false;
            VisibleUnit = false;
            UseUnitsFromSettings = false;
        }

        #endregion Constructors 

        #region Fields (2) 

        /// <summary>
        /// increment values for transparency in percentage
        /// </summary>
        public readonly static decimal[] ListIncrementTransparency = new decimal[]
        {
            1M,
            2M,
            5M,
            10M,
            15M,
            20M,
            50M
        };

        /// <summary>
        /// increment values for transparency in U.S. Customary units
        /// </summary>
        public readonly static string[] ListIncrementImperialTransparency = new string[]
        {
            "1/16\"",
            "1/4\"",
            "3/8\"",
            "1/2\"",
            "1\"",
            "5\"",
            "25\"",
            "50\""
        };
        #endregion Fields 
    }
}
