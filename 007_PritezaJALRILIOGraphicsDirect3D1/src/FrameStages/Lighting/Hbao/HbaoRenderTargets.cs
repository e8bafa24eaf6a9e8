/*
 * Groups the four render textures the Hbao stage works with so they pass around as one value.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao
{
    public struct HbaoRenderTargets
    {
        public RenderTexture2D AOZBuffer;
        public RenderTexture2D AOZBuffer2;
        public RenderTexture2D IntermediateAOBuffer;
        public RenderTexture2D LinDepthBuffer;
    }
}
