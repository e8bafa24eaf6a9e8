using System;


namespace Priteza.Framework
{
	public class NumericFormatter
	{

		private NumericFormatter()
		{
		}

        /// <summary>
        /// Converting the internal cm to the chosen unit value
        /// </summary>
        /// <param name="value">value in cm</param>
        /// <returns>chosen unit value</returns>
        public static double FromMillimetre(double value)
        {
            // Falls back to cm, with the error reported, when settings cannot be read.
            Unit unit = Unit.cm;
            try
            {
                unit = Get.PritezaSettings.CurrentUserSettings.CurrentUnit;
            }
            catch (Exception e)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("NumericFormatter::FromMillimetre", "", e, "", true);
            }
            // Divides by the unit factor and rounds to the unit's decimal places.
            return Math.Round(value / unit.Value, unit.DecimalPlaces);
        }
	}
}
