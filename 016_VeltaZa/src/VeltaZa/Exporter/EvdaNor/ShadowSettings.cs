using GalmeRel;

namespace VeltaZa.Exporter.EvdaNor
{
    /// <summary>
    /// Class representing PCSS shadows settings used by the RenderSystem.
    /// </summary>
    public class ShadowSettings
    {
        /// <summary>
        /// Determines the technique used for rendering shadows.
        /// </summary>
        public ShadowTechniqueType Technique { get; set; }

        /// <summary>
        /// Determine level of quality for the Poisson distribution used to calculate offsets for light source area sampling.
        /// </summary>
        public ShadowPoissonQuality PoissonQuality { get; set; }

        /// <summary>
        /// Gets or sets size of the area where light is emitted in meters.
        /// </summary>
        public Float2 LightSize { get; set; }

        /// <summary>
        /// Gets or sets buffer size modifier which affects the evenness and softness of PCF &amp; PCSS shadows.
        /// </summary>
        public float DepthGradient { get; set; }

        /// <summary>
        /// Gets predefined shadow settings with low quality.
        /// </summary>
        public static ShadowSettings Low
        {
            // Each get returns a new instance, so changing it does not affect later reads.
            get
            {
                return new ShadowSettings
                {
                    Technique = ShadowTechniqueType.PCSS,
                    PoissonQuality = ShadowPoissonQuality.Low,
                    DepthGradient = 0.00f,
                    LightSize = new Float2(0.01f, 0.01f)
                };
            }
        }

        /// <summary>
        /// Gets predefined shadow settings with medium quality.
        /// </summary>
        public static ShadowSettings Medium
        {
            // The values are identical to Low.
            get
            {
                return new ShadowSettings
                {
                    Technique = ShadowTechniqueType.PCSS,
                    PoissonQuality = ShadowPoissonQuality.Low,
                    DepthGradient = 0.00f,
                    LightSize = new Float2(0.01f, 0.01f)
                };
            }
        }

        /// <summary>
        /// Gets predefined shadow settings with high quality.
        /// </summary>
        public static ShadowSettings High
        {
            // The values are identical to Low and Medium.
            get
            {
                return new ShadowSettings
                {
                    Technique = ShadowTechniqueType.PCSS,
                    PoissonQuality = ShadowPoissonQuality.Low,
                    DepthGradient = 0.00f,
                    LightSize = new Float2(0.01f, 0.01f)
                };
            }
        }

        /// <summary>
        /// Gets predefined shadow settings with very high quality.
        /// </summary>
        public static ShadowSettings Ultra
        {
            get
            {
                // Only this preset uses high Poisson sampling quality.
                return new ShadowSettings
                {
                    Technique = ShadowTechniqueType.PCSS,
                    PoissonQuality = ShadowPoissonQuality.High,
                    DepthGradient = 0.00f,
                    LightSize = new Float2(0.01f, 0.01f)
                };
            }
        }
    }
}
