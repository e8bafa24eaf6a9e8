// Stand-in for xbim Essentials' Xbim.Ifc (XbimTexture, XbimColour): the colours of an IFC4
// surface style as 027_BimLibrary reads them.
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Ifc
{
    /// <summary>A colour with components from 0 to 1 and its lighting factors.</summary>
    public class XbimColour
    {
        internal XbimColour(float red, float green, float blue, float alpha = 1f)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        public float Red { get; set; }
        public float Green { get; set; }
        public float Blue { get; set; }
        public float Alpha { get; set; }
        public float DiffuseFactor { get; set; } = 1f;
        public float SpecularFactor { get; set; }
    }

    public class XbimTexture
    {
        public List<XbimColour> ColourMap { get; } = new List<XbimColour>();

        /// <summary>
        /// One colour per shading element of the style: its surface colour, with alpha from its
        /// transparency. A style without shading gives white.
        /// </summary>
        public static XbimTexture Create(IIfcSurfaceStyle style)
        {
            var texture = new XbimTexture();
            foreach (IIfcSurfaceStyleShading shading in style.Styles.OfType<IIfcSurfaceStyleShading>())
            {
                IIfcColourRgb rgb = shading.SurfaceColour;
                float alpha = shading.Transparency.HasValue ? 1f - (float)(double)shading.Transparency.Value : 1f;
                texture.ColourMap.Add(rgb == null ? new XbimColour(1f, 1f, 1f, alpha) : new XbimColour((float)(double)rgb.Red, (float)(double)rgb.Green, (float)(double)rgb.Blue, alpha));
            }
            if (texture.ColourMap.Count == 0)
                texture.ColourMap.Add(new XbimColour(1f, 1f, 1f));
            return texture;
        }
    }
}
