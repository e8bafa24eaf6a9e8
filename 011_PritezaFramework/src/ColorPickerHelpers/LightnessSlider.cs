/*
 * A percent slider that edits the lightness of an HSL color. Assigning SelectedHSLColor paints the
 * track toward that color and moves the thumb. Mouse input or a set percent writes the new
 * lightness back and raises SelectedColorChanged.
 */
using System;
using System.Drawing;

namespace ColorPickerHelpers
{
    class LightnessSlider : PercentSliderBase
    {
        public event EventHandler SelectedColorChanged;

        private Priteza.Framework.Skin.Controls.ColorPickerDialog.HSLColor m_SelectedHSLColor;
        public Priteza.Framework.Skin.Controls.ColorPickerDialog.HSLColor SelectedHSLColor
        {
            get { return m_SelectedHSLColor; }
            set
            {
                if (m_SelectedHSLColor != value)
                {
                    m_SelectedHSLColor = value;
                    value.Lightness = 0.5;
                    // Color2 takes the color computed at lightness 0.5 and forces alpha to 255, so
                    // the track end is always opaque.
                    Color2 = Color.FromArgb(255, value.Color);
                    Percent = (float)m_SelectedHSLColor.Lightness;
                    this.Refresh();
                }
            }
        }
        protected override void SetPercent(PointF mousepoint)
        {
            base.SetPercent(mousepoint);
            // Percent is assigned directly here after the base converts the mouse position, with
            // no division by 100.
            m_SelectedHSLColor.Lightness = Percent;
            if (SelectedColorChanged != null)
                SelectedColorChanged(this, EventArgs.Empty);
            this.Refresh();
        }
        protected override void SetPercent(float percent)
        {
            base.SetPercent(percent);
            // The incoming percent is divided by 100, e.g. 40 becomes lightness 0.4.
            m_SelectedHSLColor.Lightness = percent / 100;
            // Assigning through the property runs its setter, so Color2, Percent and the repaint
            // are updated only when the != test finds a difference.
            this.SelectedHSLColor = m_SelectedHSLColor;
            if (SelectedColorChanged != null)
                SelectedColorChanged(this, EventArgs.Empty);
        }
    }
}
