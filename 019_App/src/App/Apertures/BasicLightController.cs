/*
 * Converts color temperatures to display colors and writes a few light settings directly to the
 * application's current light, Get.CurLight. Sample count applies to any light, while color and
 * intensity reach only portal lights, whose transparency values they set; other light types ignore
 * them. These setters do not raise EditedLightChanged themselves. ApplyAndNotify pairs
 * ApplyChanges with the event, and TemperatureToColor is the static helper that
 * AdvancedLightController also calls.
 */
using Priteza.Framework;
using Priteza.Framework.Rendering;
using System;
using Priteza.Datamodel.Architect.Lights;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace App.Apertures
{
    public partial class BasicLightController : ILightingSettings
    {
        public PhotoTuningRendererTypes RendererType { get; set; }
        public List<ICommonLightPropertiesProvider> CommonLightProperties { get; set; }

        /// <summary>
        /// Occurs when the currently edited light changes.
        /// </summary>
        public event EventHandler EditedLightChanged;

        #region ILightingSettings Members
        public void SetSampleCount(int p_value)
        {
            // Unlike the advanced controller, no change event follows this write.
            Get.CurLight.Samples = p_value;
        }

        public void SetLightColor(Color p_color)
        {
            // The cast gives null for non-portal lights, so the color is silently dropped for
            // them.
            PortalLight pl = Get.CurLight as PortalLight;
            if (pl != null)
            {
                pl.TransparencyColor = p_color;
            }
        }
        public void SetIntensity(double p_val)
        {
            PortalLight pl = Get.CurLight as PortalLight;
            if (pl != null)
            {
                pl.TransparencyIntensity = p_val;
            }
        }

        private void ApplyAndNotify()
        {
            // ApplyChanges runs first, so listeners are notified only after the changes are in
            // place.
            ApplyChanges();
            OnEditedLightChanged();
        }
        public void OnEditedLightChanged()
        {
            // Notify of the change
            if (EditedLightChanged != null)
            {
                EditedLightChanged(this, EventArgs.Empty);
            }
        }
        #endregion
        #region Miscellaneous routines
        // Function to convert temperature to RGB value
        public static Color TemperatureToColor(double temperature)
        {
            int offset = 1000;
            // Shifts the input up by 1000 and divides by 100, so an input of 5500 becomes 65. The
            // branch limits 66 and 19 therefore match inputs of 5600 and 900.
            temperature = (temperature + offset) / 100;
            double r_view;
            double g_view;
            double b_view;

            // Red is full up to a scaled value of 66 and falls off along a power curve above it.
            // For example, 9000 scales to 100, which gives 329.7 × 40^-0.1332 ≈ 201.7.
            if (temperature <= 66)
            {
                r_view = 255;
            }
            else
            {
                double temp = temperature - 60;
                temp = 329.698727446 * (Math.Pow(temp, (-0.1332047592)));
                r_view = temp;
                // Each channel is clamped to 0–255 so Color.FromArgb receives valid component
                // values.
                if (r_view < 0)
                {
                    r_view = 0;
                }
                if (r_view > 255)
                {
                    r_view = 255;
                }
            }
            if (temperature <= 66)
            {
                double temp = temperature;
                // At or below 66, green follows a logarithm. For 5500 (scaled to 65) it is 99.47 ×
                // ln 65 − 161.12 ≈ 254.1.
                temp = (99.4708025861 * Math.Log(temp)) - 161.1195681661;
                g_view = temp;
                if (g_view < 0)
                {
                    g_view = 0;
                }
                if (g_view > 255)
                {
                    g_view = 255;
                }

            }
            else
            {
                double temp = temperature - 60;
                temp = 288.1221695283 * (Math.Pow(temp, (-0.0755148492)));
                g_view = temp;
                if (g_view < 0)
                {
                    g_view = 0;
                }
                if (g_view > 255)
                {
                    g_view = 255;
                }
            }

            // Blue is full from 66 up and zero at or below 19. Between those limits, 5500 gives
            // 138.52 × ln 55 − 305.04 ≈ 250.0.
            if (temperature >= 66)
            {
                b_view = 255;
            }
            else
            {
                if (temperature <= 19)
                {
                    b_view = 0;
                }
                else
                {
                    double temp = temperature - 10;
                    temp = (138.5177312231 * Math.Log(temp)) - 305.0447927307;
                    b_view = temp;
                    if (b_view < 0)
                    {
                        b_view = 0;
                    }
                    if (b_view > 255)
                    {
                        b_view = 255;
                    }
                }
            }

            // The int casts truncate, so 5500 yields (255, 254, 250) before ControlPaint.Light
            // brightens the color by 0.25.
            return System.Windows.Forms.ControlPaint.Light(Color.FromArgb((int)r_view, (int)g_view, (int)b_view), 0.25f);
        }
        #endregion
    }
}
