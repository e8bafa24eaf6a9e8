/*
 * Defines the temporal antialiasing constant block in sequential layout, together with numbered
 * option codes for neighborhood clamping, jitter, dilation and filter shape. The mode fields are
 * plain uints that take those codes. The remaining fields carry texture size, filter parameters,
 * exposure settings, blend weights and on/off switches in a fixed order that the reading side must
 * match.
 */
using System.Runtime.InteropServices;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.Antialiazing
{
    [StructLayout(LayoutKind.Sequential)]
    public struct TaaConstants
    {
        /// <summary>
        /// Counts 22 four-byte slots: two for TextureSize plus one for each of the 20 fields after
        /// it, 88 bytes in all.
        /// </summary>
        public const int SIZE_OF = 22 * sizeof(float);

        // Options
        public const uint NeighborhoodClampModes_Disabled  = 1;
        public const uint NeighborhoodClampModes_RGB_Clamp = 2;
        public const uint NeighborhoodClampModes_RGB_Clip  = 3;
        public const uint NeighborhoodClampModes_Variance_Clip = 4;

        public const uint JitterModes_None = 1;
        public const uint JitterModes_Uniform2x = 2;
        public const uint JitterModes_Hammersley4x = 3;
        public const uint JitterModes_Hammersley8x = 4;
        public const uint JitterModes_Hammersley16x = 5;

        public const uint DilationModes_CenterAverate = 1;
        public const uint DilationModes_DilateNearestDepth = 2;
        public const uint DilationModes_DilateGreatestVelocity = 3;

        public const uint FilterTypes_Box      = 1;
        public const uint FilterTypes_Triangle = 2;
        public const uint FilterTypes_Gaussian = 3;
        public const uint FilterTypes_BlackmanHarris = 4;
        public const uint FilterTypes_Smoothstep = 5;
        public const uint FilterTypes_BSpline    = 6;
        public const uint FilterTypes_CatmullRom = 7;
        public const uint FilterTypes_Mitchell   = 8;
        public const uint FilterTypes_GeneralizedCubic = 9;
        public const uint FilterTypes_Sinc = 10;

        /// <summary>
        /// Every option set above starts at 1, so a zero left in FilterType, NeighborhoodClampMode
        /// or DilationMode matches no named option.
        /// </summary>
        public Float2 TextureSize;
        /// <summary>
        /// Takes one of the FilterTypes_ codes.
        /// </summary>
        public uint  FilterType;
        public float FilterSize;
        public float GaussianSigma;
        public float CubicB;
        public float CubicC;        
        public bool  InverseLuminanceFiltering;
        public bool  UseExposureFiltering;
        public float ExposureFilterOffset;
        public bool  EnableTemporalAA;
        public float TemporalAABlendFactor;
        public bool  UseTemporalColorWeighting;
        /// <summary>
        /// Takes one of the NeighborhoodClampModes_ codes.
        /// </summary>
        public uint  NeighborhoodClampMode;
        public float VarianceClipGamma;
        public float LowFreqWeight;
        public float HiFreqWeight;

        /// <summary>
        /// Takes one of the DilationModes_ codes.
        /// </summary>
        public uint  DilationMode;

        public float ExposureScale;
        public float ManualExposure;

        public bool  VelocityEnabled;

        public bool  AdaptiveClampModeEnabled;
    };
}
