/*
 * A point light with a position and radius; Clone builds a new PointLight that copies Color,
 * IsEnabled, IsShadowSource, Position and Radius.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    using Priteza.JALRILIO.Core;
    using GalmeRel;

    public class PointLight : Light
    {
        public Float3 Position { get; set; }
        public float Radius { get; set; }

        /// <summary>
        /// Light properties not named in this initializer are not copied to the clone.
        /// </summary>
        public override Light Clone()
        {
            return new PointLight
            {
                Color = Color,
                IsEnabled = IsEnabled,
                IsShadowSource = IsShadowSource,
                Position = Position,
                Radius = Radius
            };
        }
    }
}
