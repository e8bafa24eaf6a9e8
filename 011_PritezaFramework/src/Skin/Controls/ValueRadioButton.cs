/*
 * A radio button whose text shows Value divided by ten, with the cm unit name in metric, or
 * converted to inches with the inch unit name in imperial. The text is rebuilt whenever Value is
 * set and on every layout pass.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// RadioButton witch display millimeter value in current measuring system.
    /// </summary>
    public class ValueRadioButton : RadioButton
    {
        /// <summary>
        /// The default shows as "10 cm" in metric, since Value is divided by ten before display.
        /// </summary>
        private double _Value = 100;
        /// <summary>
        /// Value to display in current mesuring system. Value should be set in millimeters.
        /// </summary>
        [Description("Value to display in current measuring system. Value should be set in centimeters.")]
        [Category("Custom")]
        public double Value
        {
            get { return _Value; }
            set
            {
                double old_value = _Value;
                // The new value is stored first; the old one is passed in so a designer-time
                // failure can restore it.
                _Value = value;
                SetValue(old_value);
            }
        }
        private void SetValue(double old_value)
        {
            try
            {
                bool imperial = Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial;
                // Example: Value 250 in metric gives 250 / 10 = 25 and the text "25 cm"; in
                // imperial, 25 is converted to inches instead.
                string text = imperial ? Unit.ConvertCentimeterToInch(Value / 10).ToString() :
                    (Value / 10).ToString();
                text += " " + ((imperial) ? Unit.inch : Unit.cm);
                Text = text;
            }
            catch (System.Exception)
            {
                // Outside the designer a failure is silent, and both the new value and the
                // previous text stay in place.
                if (this.DesignMode)
                {
                    System.Windows.Forms.MessageBox.Show("Error changing value.");
                    _Value = old_value;
                }
            }
        }
        /// <summary>
        /// Re-reads the current measurement system on each layout pass.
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
