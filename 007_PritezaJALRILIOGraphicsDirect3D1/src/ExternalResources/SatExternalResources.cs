/*
 * Allocates per buffer slot one half-resolution four-channel 32-bit float result texture and two
 * square work textures of the same format. It also allocates three compute shaders from
 * SAT_CS.hlsl. The constructor derives texture sizes from the viewport rectangles, and every
 * getter resolves a token through the resource manager's caches on each call. The shader
 * properties allocate their token on access if it is null. Dispose frees each texture array in
 * turn and then the three shader tokens. No allocator class accompanies this type, so instances
 * are built directly with the constructor.
 */
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao;
using Priteza.JALRILIO.Tools;
using SharpDX;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System;
using Rectangle = GalmeRel.Rectangle;
using BindFlags = SharpDX.Direct3D11.BindFlags;
using Format = SharpDX.DXGI.Format;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class SatExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// The three texture token arrays share one length and slot index.
        /// </summary>
        private readonly ICachedResourceToken[] m_satTextureTokens;
        private readonly ICachedResourceToken[] m_satWork1TextureTokens;
        private readonly ICachedResourceToken[] m_satWork2TextureTokens;

        /// <summary>
        /// These fields are not readonly because the shader properties below may assign them on
        /// access.
        /// </summary>
        private ICachedResourceToken m_satTranslateInputCSToken;
        private ICachedResourceToken m_satSumSegmentsCSToken;
        private ICachedResourceToken m_satOffsetSegmentsCSToken;

        /// <summary>
        /// Uses the stored token, or allocates one and stores it if the token is null. The
        /// constructor already fills all three tokens, so the fallback only runs if one of them is
        /// null.
        /// </summary>
        public ComputeShader SatTranslateInputCS => m_resourceManager.ComputeShadersCache[m_satTranslateInputCSToken ?? (m_satTranslateInputCSToken 
                                                        = m_resourceManager.ComputeShadersCache.Allocate("SAT_CS.hlsl", "TranslateCS"))];
        public ComputeShader SatSumSegmentsCS => m_resourceManager.ComputeShadersCache[m_satSumSegmentsCSToken ?? (m_satSumSegmentsCSToken
                                                        = m_resourceManager.ComputeShadersCache.Allocate("SAT_CS.hlsl", "SumCS"))];
        public ComputeShader SatOffsetSegmentsCS => m_resourceManager.ComputeShadersCache[m_satOffsetSegmentsCSToken ?? (m_satOffsetSegmentsCSToken
                                                        = m_resourceManager.ComputeShadersCache.Allocate("SAT_CS.hlsl", "OffsetCS"))];

        /// <summary>
        /// Each getter throws IndexOutOfRangeException for a slot outside the token arrays.
        /// </summary>
        public RenderTexture2D GetSatTexture(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_satTextureTokens[viewportIndex]];
        public RenderTexture2D GetSatWork1Texture(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_satWork1TextureTokens[viewportIndex]];
        public RenderTexture2D GetSatWork2Texture(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_satWork2TextureTokens[viewportIndex]];

        public SatExternalResources(Direct3D11ResourceManager resourceManager, Rectangle[] viewports, bool isSimultaneousViewportsPass) : base(resourceManager, viewports)
        {
            int numBuffers = GetNumberSeparatedBuffers(viewports, isSimultaneousViewportsPass);
            m_satTextureTokens = new ICachedResourceToken[numBuffers];
            m_satWork1TextureTokens = new ICachedResourceToken[numBuffers];
            m_satWork2TextureTokens = new ICachedResourceToken[numBuffers];

            for (int viewportIndex = 0; viewportIndex < numBuffers; viewportIndex++)
            {
                // The result texture uses four 32-bit float channels and the same three bind flags
                // as the other buffer classes.
                RenderBuffer2DDescription resultBufferDesc = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
                resultBufferDesc.ResourceFormat = Format.R32G32B32A32_Float;
                resultBufferDesc.RtvFormat = Format.R32G32B32A32_Float;
                resultBufferDesc.SrvFormat = Format.R32G32B32A32_Float;
                resultBufferDesc.UavFormat = Format.R32G32B32A32_Float;
                resultBufferDesc.BindFlags = BindFlags.ShaderResource | BindFlags.RenderTarget | BindFlags.UnorderedAccess;

                // Reads the viewport rectangle directly, so viewportIndex must be valid for the
                // viewports array as well as for the token arrays.
                int viewportWidth = viewports[viewportIndex].Width;
                int viewportHeight = viewports[viewportIndex].Height;
                // Halves each side with integer division and clamps the result to at least 1. A
                // 1920x1080 viewport gives 960x540, an odd width of 1281 gives 640, and a 1x1
                // viewport gives 1x1 rather than 0x0.
                int resultWidth = Math.Max(viewportWidth / 2, 1);
                int resultHeight = Math.Max(viewportHeight / 2, 1);

                resultBufferDesc.Width = resultWidth;
                resultBufferDesc.Height = resultHeight;
                
                // Three ids per slot: the slot index times three plus 0, 1 or 2.
                m_satTextureTokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(resultBufferDesc, 
                    viewportIndex * 3, "SAT:Tex");

                // Work textures are square on the larger half-size side, so 960x540 becomes
                // 960x960. This changes resultBufferDesc only after the result texture has been
                // allocated from it.
                resultBufferDesc.Width = resultBufferDesc.Height = Math.Max(resultBufferDesc.Width, resultBufferDesc.Height);

                m_satWork1TextureTokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(resultBufferDesc,
                    viewportIndex * 3 + 1, "SAT:Work#1");
                m_satWork2TextureTokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(resultBufferDesc,
                    viewportIndex * 3 + 2, "SAT:Work#2");
            }

            // All three kernels come from the same source file with different entry points.
            m_satTranslateInputCSToken = m_resourceManager.ComputeShadersCache.Allocate("SAT_CS.hlsl", "TranslateCS");
            m_satSumSegmentsCSToken = m_resourceManager.ComputeShadersCache.Allocate("SAT_CS.hlsl", "SumCS");
            m_satOffsetSegmentsCSToken = m_resourceManager.ComputeShadersCache.Allocate("SAT_CS.hlsl", "OffsetCS");
        }

        /// <summary>
        /// Frees each texture array in its own loop, then the three shader tokens, whether they
        /// were set by the constructor or by a property's fallback.
        /// </summary>
        public override void Dispose()
        {
            for (int viewportIndex = 0; viewportIndex < m_satTextureTokens.Length; viewportIndex++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_satTextureTokens[viewportIndex]);
                m_satTextureTokens[viewportIndex] = null;
            }

            for (int viewportIndex = 0; viewportIndex < m_satWork1TextureTokens.Length; viewportIndex++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_satWork1TextureTokens[viewportIndex]);
                m_satWork1TextureTokens[viewportIndex] = null;
            }


            for (int viewportIndex = 0; viewportIndex < m_satWork2TextureTokens.Length; viewportIndex++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_satWork2TextureTokens[viewportIndex]);
                m_satWork2TextureTokens[viewportIndex] = null;
            }

            m_resourceManager.ComputeShadersCache.Free(m_satTranslateInputCSToken);
            m_resourceManager.ComputeShadersCache.Free(m_satSumSegmentsCSToken);
            m_resourceManager.ComputeShadersCache.Free(m_satOffsetSegmentsCSToken);
        }
    }
}
