/*
 * Per-draw constant block shared by the Drawing, Sketch and Sepia styles. Each style starts from
 * Default, overwrites the fields it owns and uploads the struct through
 * SetupRenderingStylePerDrawConstants.
 */
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.RenderingStyle
{
    public struct RenderingStylesConstants
    {
        /// <summary>
        /// The 80 bytes are five 16-byte rows: each three-float Float3 shares a row with the float
        /// after it, and dummy pads the last row. Reordering fields changes the layout the shaders
        /// read.
        /// </summary>
        public const int SIZE_OF = 80;
        public static RenderingStylesConstants Default => new RenderingStylesConstants()
        {
            gLightColor = new Float3(1.0f, 0.9f, 0.5f),
            gDesat = 0.5f,
            gDarkColor = new Float3(0.2f, 0.05f, 0.0f),
            gToned = 0.5f,
            gDistort = 0.1f,
            gUnDistort = 0.0f,
            gBrightAmount = 0.5f,
            gKuwahara1NPixels = 3.0f,
            gKuwahara2NPixels = 1.5f,
            gNormalThreshold = 0.03f,
            gDepthThreshold = 0.001f,
            gEdgeWidth = 1.0f,
            gEdgeIntensity = 0.9f,
            gEdgeCount = 0.5f,
            gViewportAspectRatio = 1.0f
        };

        public Float3 gLightColor;
        public float gDesat;
        public Float3 gDarkColor;
        public float gToned;
        public float gDistort;
        public float gUnDistort;
        public float gBrightAmount;
        public float gKuwahara1NPixels;
        public float gKuwahara2NPixels;
        public float gNormalThreshold;
        public float gDepthThreshold;
        public float gEdgeWidth;
        public float gEdgeIntensity;
        public float gEdgeCount;
        public float gViewportAspectRatio;
        public float dummy;
    }
}
