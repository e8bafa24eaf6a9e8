/*
 * Carries the sun settings as a mutable holder with no behavior beyond construction.
 */
using System.Drawing;

namespace Priteza.Datamodel.Architect.Lights
{
    public class SunProperties
    {
        public SunProperties(double azimuth, double altitude, Color color, bool shadow, float multiplier)
        {
            this.Azimuth = azimuth;
            this.Altitude = altitude;
            this.Color = color;
            this.Shadow = shadow;
            this.BrightnessMultiplier = multiplier;
        }

        /// <summary>
        /// The default sun has azimuth 125, altitude 30, white light, shadows on and a brightness
        /// multiplier of 1.
        /// </summary>
        public SunProperties()
        {
            this.Azimuth = 125.0;
            this.Altitude = 30.0;
            this.Color = Color.White;
            this.Shadow = true;
            this.BrightnessMultiplier = 1.0f;
        }

        public double Azimuth { get; set; }

        public double Altitude { get; set; }

        public Color Color { get; set; }

        public bool Shadow { get; set; }

        public float BrightnessMultiplier { get; set; }
    }
}
