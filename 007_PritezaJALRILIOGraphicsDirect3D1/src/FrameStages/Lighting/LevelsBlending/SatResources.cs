/*
 * Bundles what the SAT pass needs in one value: the SAT texture and two work textures, three
 * compute shaders, a sampler, the input view and a constant buffer.
 */
using SharpDX.Direct3D11;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.LevelsBlending
{
    public struct SatResources
    {
        public RenderTexture2D SAT;
        public RenderTexture2D Work1;
        public RenderTexture2D Work2;

        public ComputeShader TranslateInputCS;
        public ComputeShader SumSegmentsCS;
        public ComputeShader OffsetSegmentsCS;

        public SamplerState Sampler;
        public ShaderResourceView InputSRV;

        public Buffer ConstantsBuffer;
    }
}
