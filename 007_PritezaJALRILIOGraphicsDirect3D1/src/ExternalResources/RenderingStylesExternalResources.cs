/*
 * Bundles what the rendering-style post-processing effects draw with for one render view: seven
 * pixel shaders from RenderingStyles.hlsl, two textures loaded through the asset manager, and one
 * 80-byte dynamic constant buffer. Shaders are held as cache tokens and textures as asset keys.
 * Dispose passes these back to the pixel shader cache and the asset manager, and disposes the
 * buffer directly. SetupRenderingStylePerDrawConstants replaces the buffer's whole contents with a
 * RenderingStylesConstants value.
 */
using SharpDX.Direct3D11;
using System;
using SharpDX;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.RenderingStyle;
using Priteza.JALRILIO.Views;

using Buffer = SharpDX.Direct3D11.Buffer;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class RenderingStylesExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// Kept so Dispose can free the two textures through the same manager that loaded them.
        /// </summary>
        private readonly Direct3D11AssetManager m_direct3D11AssetManager;

        /// <summary>
        /// Each shader property resolves its token in the cache on every read.
        /// </summary>
        public PixelShader GrayscalePS => m_resourceManager.PixelShadersCache[m_grayscalePSToken];
        public PixelShader SepiaPS => m_resourceManager.PixelShadersCache[m_sepiaPSToken];
        public PixelShader Kuwahara1PS => m_resourceManager.PixelShadersCache[m_kuwahara1PSToken];
        public PixelShader Kuwahara2PS => m_resourceManager.PixelShadersCache[m_kuwahara2PSToken];
        public PixelShader BrightPassPS => m_resourceManager.PixelShadersCache[m_brightPassPSToken];
        public PixelShader DistortPS => m_resourceManager.PixelShadersCache[m_distortPSToken];
        public PixelShader EdgeDetectPS => m_resourceManager.PixelShadersCache[m_edgeDetectPSToken];

        private readonly ICachedResourceToken m_grayscalePSToken;
        private readonly ICachedResourceToken m_sepiaPSToken;
        private readonly ICachedResourceToken m_kuwahara1PSToken;
        private readonly ICachedResourceToken m_kuwahara2PSToken;
        private readonly ICachedResourceToken m_brightPassPSToken;
        private readonly ICachedResourceToken m_distortPSToken;
        private readonly ICachedResourceToken m_edgeDetectPSToken;

        public Buffer RenderingStylePerDrawConstants { get; }

        public Texture2DResource Distor_tga { get; }
        public Texture2DResource Noise2D_std_dds { get; }
        /// <summary>
        /// Keys returned by AllocateTexture2D. They are the only handles Dispose has for releasing
        /// the textures.
        /// </summary>
        private readonly string m_distorTgaKey;
        private readonly string m_noise2D_stdDdsKey;

        /// <summary>
        /// Passes null viewports to the base because none of these resources are sized per
        /// viewport.
        /// </summary>
        public RenderingStylesExternalResources(Direct3D11ResourceManager resourceManager, Direct3D11AssetManager direct3D11AssetManager) : base(resourceManager, null)
        {
            m_direct3D11AssetManager = direct3D11AssetManager;

            // The cast expects a Texture2DResource. Any other returned type throws
            // InvalidCastException, which the allocator catches and logs.
            Distor_tga = (Texture2DResource)m_direct3D11AssetManager.AllocateTexture2D("Distor.jpg", out m_distorTgaKey);
            Noise2D_std_dds = (Texture2DResource)m_direct3D11AssetManager.AllocateTexture2D("Noise2D_std.dds", out m_noise2D_stdDdsKey);

            BufferDescription resourcesCresourcesCreate = new BufferDescription
            {
                SizeInBytes = 80,
                Usage = ResourceUsage.Dynamic,
                BindFlags = BindFlags.ConstantBuffer,
                CpuAccessFlags = CpuAccessFlags.Write
            };

            RenderingStylePerDrawConstants = new Buffer(resourceManager.Device, resourcesCresourcesCreate);

            // All seven shaders come from one HLSL file with no macros, each chosen by its entry
            // point name.
            m_grayscalePSToken = m_resourceManager.PixelShadersCache.Allocate("RenderingStyles.hlsl", "grayscalePS", null);
            m_sepiaPSToken = m_resourceManager.PixelShadersCache.Allocate("RenderingStyles.hlsl", "sepiaPS", null);
            m_kuwahara1PSToken = m_resourceManager.PixelShadersCache.Allocate("RenderingStyles.hlsl", "kuwahara1PS", null);
            m_kuwahara2PSToken = m_resourceManager.PixelShadersCache.Allocate("RenderingStyles.hlsl", "kuwahara2PS", null);
            m_brightPassPSToken = m_resourceManager.PixelShadersCache.Allocate("RenderingStyles.hlsl", "brightPassPS", null);
            m_distortPSToken = m_resourceManager.PixelShadersCache.Allocate("RenderingStyles.hlsl", "distortPS", null);
            m_edgeDetectPSToken = m_resourceManager.PixelShadersCache.Allocate("RenderingStyles.hlsl", "edgeDetectPS", null);
        }

        public void SetupRenderingStylePerDrawConstants(RenderingStylesConstants constants)
        {
            // WriteDiscard drops the previous contents, so the whole constants struct is written
            // in one go and then unmapped before the buffer is bound.
            var resStream = m_resourceManager.Context.MapSubresource(RenderingStylePerDrawConstants, 0, MapMode.WriteDiscard, MapFlags.None);
            // Copies the struct's unmanaged bytes straight to the mapped pointer.
            Utilities.Write(resStream.DataPointer, ref constants);
            m_resourceManager.Context.UnmapSubresource(RenderingStylePerDrawConstants, 0);
        }

        public override void Dispose()
        {
            // Textures are released first, then the buffer, then each shader token. Each token
            // allocated in the constructor is freed once.
            m_direct3D11AssetManager.Free(m_distorTgaKey, false);
            m_direct3D11AssetManager.Free(m_noise2D_stdDdsKey, false);

            RenderingStylePerDrawConstants.Dispose();

            m_resourceManager.PixelShadersCache.Free(m_grayscalePSToken);
            m_resourceManager.PixelShadersCache.Free(m_sepiaPSToken);
            m_resourceManager.PixelShadersCache.Free(m_kuwahara1PSToken);
            m_resourceManager.PixelShadersCache.Free(m_kuwahara2PSToken);
            m_resourceManager.PixelShadersCache.Free(m_brightPassPSToken);
            m_resourceManager.PixelShadersCache.Free(m_distortPSToken);
            m_resourceManager.PixelShadersCache.Free(m_edgeDetectPSToken);
        }
    }
}
