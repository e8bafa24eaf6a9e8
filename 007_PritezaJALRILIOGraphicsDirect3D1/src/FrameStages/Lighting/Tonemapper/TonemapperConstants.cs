/*
 * Groups tonemapping, exposure, color correction, bloom and grain settings into one sequentially
 * laid-out struct of bools, floats, ints and a Float2. A Default property fills in a starting set
 * of values. Field order fixes the byte offsets, so reordering fields changes what any consumer
 * that reads the struct by layout sees.
 */
using SharpDX;
using System.Runtime.InteropServices;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Tonemapper
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TonemapperConstants
    {
        /// <summary>
        /// 112 is a multiple of 16, the granularity Direct3D 11 requires for constant buffer sizes.
        /// The 26 scalar fields total 104 bytes when each bool counts as 4 bytes, as an HLSL bool
        /// does, which leaves 8 bytes for gRandomValue.
        /// </summary>
        public const int SIZE_OF = 112;

        public bool  gAutoexposureIsEnabled;
        public float gAutoexposureMiddleGrey;
        public float gTonemapperShoulderStrength;
        public float gTonemapperLinearStrength;
        public float gTonemapperLinearAngle;
        public float gTonemapperToeStrength;
        public float gTonemapperToeNumerator;
        public float gTonemapperToeDenominator;
        public float gAutoexposureLowRangeLim;
        public float gAutoexposureHighRangeLim;
        public bool  gColorCorrectionIsEnabled;
        public float gColorCorrectionCm2Factor;
        public float gColorCorrectionSaturation;
        public float gColorCorrectionBurnHighlights;
        public float gColorCorrectionCrushBlacks;
        public bool  gSrgbGammaCorrectionEnabled;
        public bool  gBloomIsEnabled;
        public float gBloomThreshold;
        public float gBloomMultiplier;
        public bool  gAcesFilmicEnabled;
        public bool  gAddGrainEnabled;
        public float gExposureCorrectionValue;
        public int            gExposureMode;
        public int            gTonemapperID;
        public Float2 gRandomValue;
        public bool           gAutoexposureEnvironment;
        public float          tmDummy1;

        /// <summary>
        /// Builds a fresh value on every read, so editing the returned copy never changes later
        /// defaults. Every field except tmDummy1 is set explicitly; tmDummy1 stays 0.
        /// </summary>
        public static TonemapperConstants Default
        {
            get
            {
                var defaultConstants = new TonemapperConstants()
                {
                    gAutoexposureIsEnabled = true,
                    gAutoexposureMiddleGrey = 0.18f,
                    gExposureMode = 0,
                    gTonemapperID = 0,
                    gExposureCorrectionValue = 0.0f,
                    gTonemapperShoulderStrength = 0.15f,
                    gTonemapperLinearStrength = 0.50f,
                    gTonemapperLinearAngle = 0.10f,
                    gTonemapperToeStrength = 0.20f,
                    gTonemapperToeNumerator = 0.02f,
                    gTonemapperToeDenominator = 0.30f,
                    gAutoexposureLowRangeLim = float.NaN,
                    gAutoexposureHighRangeLim = float.NaN,
                    gColorCorrectionIsEnabled = true,
                    gColorCorrectionCm2Factor = 1.0f,
                    gColorCorrectionSaturation = 1.0f,
                    gColorCorrectionBurnHighlights = 1.0f,
                    gColorCorrectionCrushBlacks = 0.0f,
                    gSrgbGammaCorrectionEnabled = true,
                    gBloomIsEnabled = true,
                    gBloomThreshold = 0.7f,
                    gBloomMultiplier = 0.02f,
                    gAcesFilmicEnabled = true,
                    gAddGrainEnabled = true,
                    gRandomValue = Float2.Zero,
                    gAutoexposureEnvironment = false
                };
                return defaultConstants;
            }
        }
    }
}
