/*
 * Applies light settings from the UI to the single light held in Light. Each setter writes one
 * property of that light and then calls OnEditedLightChanged, so listeners hear about every
 * change. The temperature setters turn a temperature value into a color with
 * BasicLightController.TemperatureToColor. The IES setter also derives a cutoff angle for object
 * and spot lights from the profile's angles.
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
    public partial class AdvancedLightController : ILightingSettings
    {
        public PhotoTuningRendererTypes RendererType { get; set; }
        public List<ICommonLightPropertiesProvider> CommonLightProperties { get; set; }

        /// <summary>
        /// Every setter in this class reads or writes this one light.
        /// </summary>
        private ICommonLightPropertiesProvider Light
        {
            get;
        }

        /// <summary>
        /// Occurs when the currently edited light changes.
        /// </summary>
        public event EventHandler EditedLightChanged;

        #region ILightingSettings Members
        public void SetSampleCount(int p_value)
        {
            Light.Samples = p_value;
            OnEditedLightChanged();
        }

        public void SetIsVisibleToRender(bool p_value)
        {
            Light.IsVisibleToRender = p_value;
            OnEditedLightChanged();
        }

        public void SetVisible(bool p_value)
        {
            Light.IsVisibleSpecularHighlights = p_value;
            OnEditedLightChanged();
        }

        public void SetIesProfile(IesLightMap p_map)
        {
            Light.IesMap = p_map;
            if (p_map != null)
            {
                // Find angle for Spot Light cutoff
                double max = -1;
                // Scans every entry of the two-dimensional AngleCandelas array using its real
                // bounds, so arrays with nonzero lower bounds are covered, and keeps the largest
                // vertical angle. For example, vertical angles 0, 45 and 90 give a cutoff of 90.
                // With an empty array, max stays at -1.
                for (int i = p_map.AngleCandelas.GetLowerBound(0); i <= p_map.AngleCandelas.GetUpperBound(0); i++)
                {
                    for (int j = p_map.AngleCandelas.GetLowerBound(1); j <= p_map.AngleCandelas.GetUpperBound(1); j++)
                    {
                        var angleCandela = p_map.AngleCandelas[i, j];
                        if (angleCandela.verticalAngle > max)
                        {
                            max = angleCandela.verticalAngle;
                        }
                    }
                }
                // ObjectLight is tested first; a light that is neither type gets the map but keeps
                // its cutoff.
                ObjectLight objLight = Light as ObjectLight;
                SpotLight spotLight = Light as SpotLight;

                if (objLight != null)
                {
                    objLight.Cutoff = max;
                }
                else if (spotLight != null)
                {
                    spotLight.Cutoff = max;
                }
            }
            OnEditedLightChanged();
        }

        public void ResetLight()
        {
            // Only the IES map is cleared; a cutoff set earlier by SetIesProfile stays as it was.
            Light.IesMap = null;
            OnEditedLightChanged();
        }

        public void SetEnabled(bool p_value)
        {
            Light.IsGiSource = p_value;
            OnEditedLightChanged();
        }

        public void SetRecessed(bool isChecked)
        {
            Light.Shadow = isChecked;
            OnEditedLightChanged();
        }

        public void SetDimmable(bool _isChecked)
        {
            Light.UseTemperature = _isChecked;
            // Turning the option on recomputes the color from the stored temperature so the two
            // agree; turning it off leaves the current color alone.
            if (_isChecked)
            {
                Color _color = BasicLightController.TemperatureToColor(Light.Temperature);
                Light.Color = _color;
            }
            OnEditedLightChanged();
        }

        public void SetColorTemperature(double _value)
        {
            // The color is updated even when UseTemperature is off.
            Color _color = BasicLightController.TemperatureToColor(_value);
            Light.Color = _color;
            Light.Temperature = _value;
            OnEditedLightChanged();
        }

        public void SetTint(Color _color)
        {
            Light.Color = _color;
            OnEditedLightChanged();
        }

        public void SetPower(double _val)
        {
            // The value goes into SourceRadius as given, with no scaling or range check.
            Light.SourceRadius = _val;
            OnEditedLightChanged();
        }

        public void SetOuterRadius(double _val)
        {
            Light.SourceLength = _val;
            OnEditedLightChanged();
        }

        public void SetFixed(bool p_value)
        {
            Light.IsRecessedSource = p_value;
            OnEditedLightChanged();
        }

        public void OnEditedLightChanged()
        {
            // The null check skips raising the event when nothing is subscribed.
            if (EditedLightChanged != null)
            {
                EditedLightChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
