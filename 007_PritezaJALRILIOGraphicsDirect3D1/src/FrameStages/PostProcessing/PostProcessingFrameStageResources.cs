/*
 * Post-processing stage resources. On top of the shared states, it adds a full-screen triangle
 * vertex shader taken from the resource manager's shader cache.
 */
using SharpDX.Direct3D11;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing
{
    public sealed class PostProcessingFrameStageResources : Direct3D11FrameStageResources
    {
        private ICachedResourceToken m_fullScreenTriangleVSToken;

        /// <summary>
        /// The cache token is allocated on first read and reused afterwards. Dispose frees it only
        /// if it was ever allocated.
        /// </summary>
        public VertexShader FullScreenTriangleVS => ResourceManager.VertexShadersCache[m_fullScreenTriangleVSToken ?? (m_fullScreenTriangleVSToken = ResourceManager.VertexShadersCache.Allocate("FullScreenTriangle.hlsl", "FullScreenTriangleVS", null))];

        public PostProcessingFrameStageResources(Direct3D11ResourceManager resourceManager, Direct3D11AssetManager assetManager) :
            base(resourceManager, assetManager)
        {
        }

        public override void Dispose()
        {
            if (m_fullScreenTriangleVSToken != null)
                ResourceManager.VertexShadersCache.Free(m_fullScreenTriangleVSToken);
        }
    }
}
