/*
 * Groups rendering, lighting and parallax tuning values, with two presets that differ only in
 * rendering technique and inside-light color multiplier (Forward with 1 versus DeferedPlus with
 * 5). Because this is a struct with public fields, code that reads a preset gets a copy it can
 * change without touching the preset.
 */
using GalmeRel;

namespace VeltaZa.Exporter.EvdaNor
{
    public struct LightingSettings
    {
        public RenderingTechnique RenderingTechnique;
        public float PhysicalSkyMultiplierCorrection, EnvironmentMultiplier;
        public Float2 SunDistanceFadeMAD;
        public float InsideLightColorMultiplier, SunColorMultiplier;
        public float ParallaxFactorMultiplier;
        /// <summary>
        /// The parallax sample counts form a range: both presets use 10 as the minimum and 20 as
        /// the maximum, with an LOD threshold of 3.
        /// </summary>
        public int ParallaxLODThreshold, ParallaxMinSamples, ParallaxMaxSamples;

        public static readonly LightingSettings Limited = new LightingSettings
        {
            RenderingTechnique = RenderingTechnique.Forward,
            PhysicalSkyMultiplierCorrection = 0.0000025f,
            EnvironmentMultiplier = 1.0f,
            SunDistanceFadeMAD = new Float2(0.00005f, -9f),
            InsideLightColorMultiplier = 1f,
            SunColorMultiplier = 0.1f,
            ParallaxLODThreshold = 3,
            ParallaxMinSamples = 10,
            ParallaxMaxSamples = 20,
            ParallaxFactorMultiplier = 0.02f,
        };


        public static readonly LightingSettings Default = new LightingSettings
        {
            RenderingTechnique = RenderingTechnique.DeferedPlus,
            PhysicalSkyMultiplierCorrection = 0.0000025f,
            EnvironmentMultiplier = 1.0f,
            SunDistanceFadeMAD = new Float2(0.00005f, -9f),
            InsideLightColorMultiplier = 5f,
            SunColorMultiplier = 0.1f,
            ParallaxLODThreshold = 3,
            ParallaxMinSamples = 10,
            ParallaxMaxSamples = 20,
            ParallaxFactorMultiplier = 0.02f,
        };
    }
}
