/*
 * Fixed limits and counts for the Hbao stage, two precomputed logarithm constants, and a half or
 * full resolution choice. NUM_HBAO_PERMUTATIONS is defined as MAX_HBAO_STEP_SIZE, so changing one
 * changes both.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao
{
    public static class HbaoConstants
    {
        public const int MAX_BLUR_RADIUS = 16;
        public const int NUM_BLUR_PERMUTATIONS = 9;
        public const int MAX_HBAO_STEP_SIZE = 8;
        public const int NUM_HBAO_PERMUTATIONS = MAX_HBAO_STEP_SIZE;
        public const int RANDOM_TEXTURE_WIDTH = 4;
        public const int NUM_DIRECTIONS = 8;

        public const float INV_LN2 = 1.4426950f;    // 1 / log(2)
        public const float SQRT_LN2 = 0.83255464f;   // sqrt(log(2))
    }

    public enum HbaoResolutionModes
    {
        HALF_RES_AO,
        FULL_RES_AO,
    };

}
