using System.Drawing;
using Priteza.Datamodel.Architect.Lights;

namespace App.Apertures
{
    public partial class AdvancedLightController
    {
        /// <summary>
        /// Whether the light takes part in the rendering.
        /// </summary>
        public void SetEnabledLight(bool enabled)
        {
            SetIsVisibleToRender(enabled);
        }

        /// <summary>
        /// The colour and intensity of the panel's transparency, which only a portal light has.
        /// </summary>
        public void SetLightColor(Color color)
        {
            PortalLight portalLight = Light as PortalLight;
            if (portalLight != null)
            {
                portalLight.TransparencyColor = color;
            }
            OnEditedLightChanged();
        }

        public void SetIntensity(double intensity)
        {
            PortalLight portalLight = Light as PortalLight;
            if (portalLight != null)
            {
                portalLight.TransparencyIntensity = intensity;
            }
            OnEditedLightChanged();
        }
    }
}
