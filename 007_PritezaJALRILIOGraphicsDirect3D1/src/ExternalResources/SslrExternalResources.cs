/*
 * Owns the resources a screen-space reflection pass uses: two full-size HDR-format work textures
 * per buffer slot, horizontal and vertical Gaussian blur shaders, the SSLR pixel shader, an alpha
 * blend state and a dynamic constant buffer. Cached items are held as tokens and resolved on each
 * access. The blend state and constant buffer are created directly on the device.
 * SetupSslrConstants derives the matrices the shader needs from the view and projection and
 * uploads them together with the scalar settings in one map and unmap. Dispose frees the cache
 * tokens and disposes the two device objects.
 */
using System;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Sslr;
using GalmeRel;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using Rectangle = GalmeRel.Rectangle;
using Buffer = SharpDX.Direct3D11.Buffer;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class SslrExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// The two work texture token arrays share one length and slot index.
        /// </summary>
        private readonly ICachedResourceToken[] m_sslrWork1TextureTokens;
        private readonly ICachedResourceToken[] m_sslrWork2TextureTokens;
        private readonly ICachedResourceToken m_sslrPSToken;
        private readonly ICachedResourceToken m_gaussianBlurHPSToken;
        private readonly ICachedResourceToken m_gaussianBlurVPSToken;

        /// <summary>
        /// Created directly on the device rather than through a cache, so Dispose disposes this
        /// object itself.
        /// </summary>
        public Buffer SslrConstants { get; }
        public BlendState SslrBlendState { get; }

        public PixelShader SslrPS => m_resourceManager.PixelShadersCache[m_sslrPSToken];

        public RenderTexture2D GetWork1Texture(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_sslrWork1TextureTokens[viewportIndex]];
        public RenderTexture2D GetWork2Texture(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_sslrWork2TextureTokens[viewportIndex]];

        public PixelShader GaussianBlurHPS => m_resourceManager.PixelShadersCache[m_gaussianBlurHPSToken];

        public PixelShader GaussianBlurVPS => m_resourceManager.PixelShadersCache[m_gaussianBlurVPSToken];

        public SslrExternalResources(Direct3D11ResourceManager resourceManager, Rectangle[] viewports, bool isSimultaneousViewportsPass) : base(resourceManager, viewports)
        {
            // Both blur shaders come from the same file and entry point; the horizontal one
            // differs only by defining CONVOLVE_HORIZONTAL as 1.
            m_gaussianBlurHPSToken = m_resourceManager.PixelShadersCache.Allocate("GausianBlurPS.hlsl", "GaussianBlur_PS", new[] { new ShaderMacro("CONVOLVE_HORIZONTAL", 1) });
            m_gaussianBlurVPSToken = m_resourceManager.PixelShadersCache.Allocate("GausianBlurPS.hlsl", "GaussianBlur_PS");



            int numBuffers = GetNumberSeparatedBuffers(viewports, isSimultaneousViewportsPass);
            m_sslrWork1TextureTokens = new ICachedResourceToken[numBuffers];
            m_sslrWork2TextureTokens = new ICachedResourceToken[numBuffers];
           
            for (int viewportIndex = 0; viewportIndex < numBuffers; viewportIndex++)
            {
                // Work textures reuse the HDR chain description: four 16-bit float channels at the
                // size GetDefaultDescription gives.
                RenderBuffer2DDescription bufferDesc = HdrRenderChainExternalResources.GetBufferDesc(viewports, viewportIndex, isSimultaneousViewportsPass);

                // Two ids per slot: the slot index times two plus 0 or 1.
                m_sslrWork1TextureTokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(bufferDesc, 
                    viewportIndex * 2, "Sslr:Work#1");
                m_sslrWork2TextureTokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(bufferDesc, 
                    viewportIndex * 2 + 1, "Sslr:Work#2");
            }

            // Blends colour on render target 0 as source times source alpha plus destination times
            // one minus source alpha.
            BlendStateDescription blendStateDesc = BlendStateDescription.Default();
            blendStateDesc.RenderTarget[0].IsBlendEnabled = true;
            blendStateDesc.RenderTarget[0].SourceBlend = BlendOption.SourceAlpha;
            blendStateDesc.RenderTarget[0].DestinationBlend = BlendOption.InverseSourceAlpha;
            // With Zero for the source and One for the destination, the alpha already in the
            // target is left unchanged.
            blendStateDesc.RenderTarget[0].SourceAlphaBlend = BlendOption.Zero;
            blendStateDesc.RenderTarget[0].DestinationAlphaBlend = BlendOption.One;

            SslrBlendState = new BlendState(m_resourceManager.Device, blendStateDesc);


            // 304 is a multiple of 16, as Direct3D 11 requires for constant buffer sizes. Dynamic
            // usage with CPU write access is what allows the WriteDiscard map in
            // SetupSslrConstants.
            BufferDescription bufferDescription = new BufferDescription
            {
                SizeInBytes = 304,
                Usage = ResourceUsage.Dynamic,
                BindFlags = BindFlags.ConstantBuffer,
                CpuAccessFlags = CpuAccessFlags.Write,
               
            };
            SslrConstants = new Buffer(m_resourceManager.Device, bufferDescription)
            {
                DebugName = "SslrConstants"
            };
            // Allocated last, after the device objects, and freed last in Dispose.
            m_sslrPSToken = m_resourceManager.PixelShadersCache.Allocate("LightingSSLR.hlsl", "SslrPS");
        }

        /// <summary>
        /// Builds an SslrConstants struct from camera and viewport data and uploads it. Each call
        /// replaces the whole buffer contents.
        /// </summary>
        public void SetupSslrConstants(float zThickness, float stride, float nearPlaneZ, float farPlaneZ, Float2 viewportSize
            , float maxSteps, float maxDistance, float strideZCutoff, Float4x4 view, Float4x4 proj)
        {
            Float4x4 projInv = Float4x4.Invert(proj);

            // The viewport matrix scales and offsets normalized device x and y into pixels, with y
            // flipped. For a width of 1920, x = −1 maps to 0 and x = 1 maps to 1920; for a height
            // of 1080, y = 1 maps to 0.
            var halfViewportWidth = viewportSize.X / 2.0f;
            var halfViewportHeight = viewportSize.Y / 2.0f;

            Float4x4 viewportMatrix = new Float4x4(halfViewportWidth, 0.0f, 0.0f, 0.0f,
                                                0.0f, -halfViewportHeight, 0.0f, 0.0f,
                                                0.0f, 0.0f, 1.0f, 0.0f,
                                                halfViewportWidth, halfViewportHeight, 0.0f, 1.0f);

            // The translation sits in the fourth row, so this product applies proj first and then
            // the viewport mapping. A view-space point ends up in pixel coordinates after the
            // divide by w.
            Float4x4 viewToTextureSpaceMatrix = proj * viewportMatrix;


            Float4x4 normalizedView = view;
            // Clearing M41, M42 and M43 removes the camera translation, leaving a matrix that
            // rotates directions into view space without moving them.
            normalizedView.M41 = normalizedView.M42 = normalizedView.M43 = 0.0f;
            Float4x4 unormWSToNormalWVS = normalizedView;

            // For a point (u, v, z, 1), x becomes 2u − 1 and y becomes 1 − 2v, so (0, 0) maps to
            // (−1, 1) and (1, 1) maps to (1, −1). The third and fourth columns are copied from
            // proj.
            Float4x4 transformMatrix = new Float4x4(
                2f, 0.0f, proj.M13, proj.M14,
                0.0f, -2f, proj.M23, proj.M24,
                0.0f, 0.0f, proj.M33, proj.M34,
                -1f, 1f, proj.M43, proj.M44
            );


            SslrConstants sslrConstants = new SslrConstants
            {
                viewToTextureSpaceMatrix = viewToTextureSpaceMatrix,
                unormWSToNormalWVS = unormWSToNormalWVS,
                gTexSpaceToScreenSpaceXYProjZW = transformMatrix,
                gProjInv = projInv,
                cb_depthBufferSize = viewportSize,
                cb_nearPlaneZ = nearPlaneZ,
                cb_farPlaneZ = farPlaneZ,
                cb_zThickness = zThickness,
                cb_stride = stride,
                cb_maxSteps = maxSteps,
                cb_maxDistance = maxDistance,
                cb_strideZCutoff = strideZCutoff
            };

            // WriteDiscard gives fresh memory whose old contents are not kept, so the whole struct
            // is written rather than patched.
            IntPtr dataPointer = m_resourceManager.Context.MapSubresource(SslrConstants, 
                0, MapMode.WriteDiscard, MapFlags.None).DataPointer;
            
            // Copies the struct's bytes as they are laid out in memory, so its size must not
            // exceed the 304 bytes allocated.
            Utilities.Write(dataPointer, ref sslrConstants);

            // The buffer cannot be used by the GPU until it is unmapped.
            m_resourceManager.Context.UnmapSubresource(SslrConstants, 0);
        }

        /// <summary>
        /// Frees the blur shader tokens and the per-slot work textures, then disposes the device
        /// objects and frees the SSLR shader.
        /// </summary>
        public override void Dispose()
        {
            m_resourceManager.PixelShadersCache.Free(m_gaussianBlurHPSToken);
            m_resourceManager.PixelShadersCache.Free(m_gaussianBlurVPSToken);

            for (int viewportIndex = 0; viewportIndex < m_sslrWork1TextureTokens.Length; viewportIndex++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_sslrWork1TextureTokens[viewportIndex]);
                m_sslrWork1TextureTokens[viewportIndex] = null;
            }

            for (int viewportIndex = 0; viewportIndex < m_sslrWork2TextureTokens.Length; viewportIndex++)
            {   
                m_resourceManager.RenderTexture2DCache.Free(m_sslrWork2TextureTokens[viewportIndex]);
                m_sslrWork2TextureTokens[viewportIndex] = null;
            }
            // These two objects were created with new, so they are disposed directly instead of
            // freed through a cache.
            SslrBlendState.Dispose();
            SslrConstants.Dispose();
            m_resourceManager.PixelShadersCache.Free(m_sslrPSToken);
        }
    }
}
