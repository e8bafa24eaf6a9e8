/*
 * Abstract light with colour, enabled and shadow-source settings; each subclass supplies its own
 * Clone.
 */
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public abstract class Light
    {
        public abstract Light Clone();

        public Float4 Color { get; set; }
        public bool IsEnabled { get; set; }

        public bool IsShadowSource { get; set; }
    }
}
