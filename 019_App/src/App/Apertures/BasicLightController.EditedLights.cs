using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ApertureCommands;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Rendering;

namespace App.Apertures
{
    /// <summary>
    /// The settings form's controller: each change goes to all lights being edited
    /// (CommonLightProperties) as one undoable light command, then the listeners are told.
    /// </summary>
    public partial class BasicLightController
    {
        public BasicLightController(PhotoTuningRendererTypes rendererType)
        {
            RendererType = rendererType;
        }

        private List<ICommonLightPropertiesProvider> EditedLights
        {
            get { return CommonLightProperties ?? new List<ICommonLightPropertiesProvider>(); }
        }

        /// <summary>
        /// Whether the lights take part in the rendering; set on the lights directly.
        /// </summary>
        public void SetEnabledLight(bool enabled)
        {
            foreach (ICommonLightPropertiesProvider light in EditedLights)
            {
                light.IsVisibleToRender = enabled;
            }
            ApplyAndNotify();
        }

        /// <summary>
        /// Whether the lights show specular highlights; set on the lights directly.
        /// </summary>
        public void SetVisible(bool visible)
        {
            foreach (ICommonLightPropertiesProvider light in EditedLights)
            {
                light.IsVisibleSpecularHighlights = visible;
            }
            ApplyAndNotify();
        }

        public void SetIesProfile(IesLightMap map)
        {
            LightCommands.SetLightsIesMap(EditedLights, map);
            OnEditedLightChanged();
        }

        /// <summary>
        /// Takes the IES profile off the lights.
        /// </summary>
        public void ResetLight()
        {
            SetIesProfile(null);
        }

        public void SetEnabled(bool v)
        {
            LightCommands.SetLightsGiSource(EditedLights, v);
            OnEditedLightChanged();
        }

        public void SetRecessed(bool v)
        {
            LightCommands.SetLightsFromTuples(EditedLights, v);
            OnEditedLightChanged();
        }

        /// <summary>
        /// Switching temperature mode on gives the lights the colour of their temperature.
        /// </summary>
        public void SetDimmable(bool v)
        {
            ICommonLightPropertiesProvider first = EditedLights.FirstOrDefault();
            Color color = first != null ? TemperatureToColor(first.Temperature) : Color.White;
            LightCommands.SetLightsTemperatureUsage(EditedLights, v, color);
            OnEditedLightChanged();
        }

        public void SetTint(Color color)
        {
            LightCommands.SetLightsColor(EditedLights.OfType<Light>(), color);
            OnEditedLightChanged();
        }

        public void SetColorTemperature(double color)
        {
            LightCommands.SetLightsTemperature(EditedLights, color, TemperatureToColor(color));
            OnEditedLightChanged();
        }

        public void SetPower(double innerRadius)
        {
            LightCommands.SetLightsSourceRadius(EditedLights, innerRadius);
            OnEditedLightChanged();
        }

        public void SetOuterRadius(double outerRadius)
        {
            LightCommands.SetLightsSourceLength(EditedLights, outerRadius);
            OnEditedLightChanged();
        }

        public void SetFixed(bool v)
        {
            LightCommands.SetLightsRecessedSource(EditedLights, v);
            OnEditedLightChanged();
        }

        /// <summary>
        /// Lets the views and the renderer take up what was set on the lights directly.
        /// </summary>
        private void ApplyChanges()
        {
            foreach (ICommonLightPropertiesProvider light in EditedLights)
            {
                ChangeManager.Invalidate(light, ChangeAspect.Modification);
            }
            ChangeManager.PerformUpdate();
        }
    }
}
