/*
 * A label that shows Value, taken as centimetres, converted to inches when the current measurement
 * system is imperial, with the unit name appended. The text is recomputed whenever Value is set
 * and on every layout pass.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Label witch display centimeter value in current measuring system.
    /// </summary>
    public class ValueLabel : Label
    {
        /// <summary>
        /// Default shown before any value is assigned: "100 cm" in metric.
        /// </summary>
        private double _Value = 100;
        /// <summary>
        /// Value to display in current mesuring system. Value should be set in centimeters.
        /// </summary>
        [Description("Value to display in current measuring system. Value should be set in centimeters.")]
        [Category("Custom")]
        public double Value
        {
            get { return _Value; }
            set
            {
                // Keeps the previous value so that a failed update can restore it.
                double old_value = _Value;
                _Value = value;
                SetValue(old_value);
            }
        }
        private void SetValue(double old_value)
        {
            try
            {
                bool imperial = Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial;
                // Example: Value 100 in metric gives "100" followed by Unit.cm; in imperial the
                // converted inch value is shown with Unit.inch.
                string text = imperial ?
                    Unit.ConvertCentimeterToInch(Value).ToString() : Value.ToString();
                text += " " + ((imperial) ? Unit.inch : Unit.cm);
                Text = text;
            }
            catch (System.Exception)
            {
                // Only in the designer is the error shown and the old value restored; at run time
                // the exception is swallowed and the new value is kept with the old text.
                if (this.DesignMode)
                {
                    System.Windows.Forms.MessageBox.Show("Error changing value.");
                    _Value = old_value;
                }
            }
        }
        /// <summary>
        /// Rebuilds the text on every layout, so a change of measurement system appears at the next
        /// layout pass.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            SetValue(Value);
        }
        protected override void OnCreateControl()
        {
            BackColor = Color.Transparent;
        }
    }
}
