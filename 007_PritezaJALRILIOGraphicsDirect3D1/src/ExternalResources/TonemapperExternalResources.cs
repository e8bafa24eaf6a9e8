/*
 * Holds the GPU resources one render view needs for tonemapping with bloom: per-viewport render
 * textures, two dynamic constant buffers, one pixel shader and five compute shaders from
 * LightingTonemapper.hlsl. Textures and shaders live in the resource manager's caches and are
 * reached through tokens, so each accessor looks its object up in the cache on every call. The
 * constructor allocates everything, and the two Setup methods fill a constant buffer and bind it
 * to both shader stages. Dispose returns every token to its cache and releases the two buffers.
 */
using SharpDX.Direct3D11;
using SharpDX.DXGI;

using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Tonemapper;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    /// <summary>
    /// This class is safety if is not allocated from IExternalResourcesAllocator (not recommended)
    /// </summary>
    public class TonemapperExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// Each array holds one token per viewport. The constructor sizes them to the viewport
        /// count, and they are indexed by viewport index.
        /// </summary>
        private readonly ICachedResourceToken[] m_luminanceBuffersTokens;
        private readonly ICachedResourceToken[] m_brightBuffersTokens;
        private readonly ICachedResourceToken[] m_summedBuffersTokens;
        private readonly ICachedResourceToken[] m_blurredHBuffersTokens;
        private readonly ICachedResourceToken[] m_blurredHVBuffersTokens;
        private readonly ICachedResourceToken[] m_lockedLuminanceBuffersTokens;

        /// <summary>
        /// Unlike the cached textures and shaders, these buffers are created and disposed by this
        /// class itself.
        /// </summary>
        public Buffer TmBloomConstants;
        public Buffer TmCSConstants;
        /// <summary>
        /// Tokens into the pixel and compute shader caches; the properties below resolve them on
        /// each access.
        /// </summary>
        private readonly ICachedResourceToken m_toneMapWithBloomPSToken;
        private readonly ICachedResourceToken m_tmGetAvgLumToken;
        private readonly ICachedResourceToken m_tmComputeLumAndBrightToken;
        private readonly ICachedResourceToken m_tmAddToken;
        private readonly ICachedResourceToken m_tmBlurHorizontalToken;
        private readonly ICachedResourceToken m_tmBlurVerticalToken;

        public PixelShader TonemapperPS => m_resourceManager.PixelShadersCache[m_toneMapWithBloomPSToken];
        public ComputeShader TmGetAvgLum => m_resourceManager.ComputeShadersCache[m_tmGetAvgLumToken];
        public ComputeShader TmComputeLumAndBright => m_resourceManager.ComputeShadersCache[m_tmComputeLumAndBrightToken];
        public ComputeShader TmAdd => m_resourceManager.ComputeShadersCache[m_tmAddToken];
        public ComputeShader TmBlurHorizontal => m_resourceManager.ComputeShadersCache[m_tmBlurHorizontalToken];
        public ComputeShader TmBlurVertical => m_resourceManager.ComputeShadersCache[m_tmBlurVerticalToken];

        /// <summary>
        /// The viewportIndex must lie in 0..viewports.Length-1 or the array access throws. After
        /// Dispose the token slots are null.
        /// </summary>
        public RenderTexture2D GetLuminance(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_luminanceBuffersTokens[viewportIndex]];
        public RenderTexture2D GetBright(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_brightBuffersTokens[viewportIndex]];
        public RenderTexture2D GetSummed(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_summedBuffersTokens[viewportIndex]];
        public RenderTexture2D GetBlurredH(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_blurredHBuffersTokens[viewportIndex]];
        public RenderTexture2D GetBlurredHV(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_blurredHVBuffersTokens[viewportIndex]];
        public RenderTexture2D GetLockedLuminance(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_lockedLuminanceBuffersTokens[viewportIndex]];

        public TonemapperExternalResources(Direct3D11ResourceManager resourceManager, GalmeRel.Rectangle[] viewports, bool isSimultaneousViewportsPass)
            : base(resourceManager, viewports)
        {
            m_luminanceBuffersTokens = new ICachedResourceToken[viewports.Length];
            m_brightBuffersTokens = new ICachedResourceToken[viewports.Length];
            m_summedBuffersTokens = new ICachedResourceToken[viewports.Length];
            m_blurredHBuffersTokens = new ICachedResourceToken[viewports.Length];
            m_blurredHVBuffersTokens = new ICachedResourceToken[viewports.Length];
            m_lockedLuminanceBuffersTokens = new ICachedResourceToken[viewports.Length];

            // Allocates six textures per viewport: five at its own cache indexes and one at a
            // shared fixed index.
            for (int i = 0; i < viewports.Length; ++i)
            {
                var desc1 = GetDesc1(viewports, i, isSimultaneousViewportsPass);
                // The second argument is a cache index, and i * 5 + k gives each viewport five
                // consecutive indexes. For example, viewport 0 uses 0..4 and viewport 1 uses 5..9,
                // so the textures of different viewports never reuse an index. Adding a texture
                // per viewport means changing the multiplier 5.
                m_luminanceBuffersTokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc1, i * 5 + 0, "TM:Lum");

                // desc2 has the same half size and bind flags as desc1 but four mips and RGBA16F.
                // The Summed, BlurH, BlurHV and Bright textures all share it.
                var desc2 = GetDesc2(viewports, i, isSimultaneousViewportsPass);
                m_summedBuffersTokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc2, i * 5 + 1, "TM:Summed");
                m_blurredHBuffersTokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc2, i * 5 + 2, "TM:BlurH");
                m_blurredHVBuffersTokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc2, i * 5 + 3, "TM:BlurHV");
                m_brightBuffersTokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc2, i * 5 + 4, "TM:Bright");

                // desc1 is shrunk to 1x1 with a single mip for the locked luminance texture. It
                // takes the fixed TMLockedLum index rather than i * 5 + k, so every viewport
                // requests that same index.
                desc1.Width = 1;
                desc1.Height = 1;
                desc1.MipLevels = 1;
                m_lockedLuminanceBuffersTokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc1, (int)UniqueExternalResourceIndexes.TMLockedLum, "TM:LocLum");
            }

            // The 112-byte bloom buffer uses Dynamic usage with CPU write access, which the
            // WriteDiscard maps in the Setup methods require.
            var bufferDesc = new BufferDescription
            {
                SizeInBytes = 112,
                Usage = ResourceUsage.Dynamic,
                BindFlags = BindFlags.ConstantBuffer,
                CpuAccessFlags = CpuAccessFlags.Write,
            };
            TmBloomConstants = new Buffer(m_resourceManager.Device, bufferDesc) {DebugName = "TmBloomConstants"};

            // The same description is reused at 16 bytes, enough for the four 32-bit values
            // written by SetupTonemapperConstants2.
            bufferDesc.SizeInBytes = 16;

            TmCSConstants = new Buffer(m_resourceManager.Device, bufferDesc) { DebugName = "TmCSConstants" };

            // Shaders are requested by source file and entry point name, and all six tokens are
            // freed in Dispose.
            m_toneMapWithBloomPSToken = m_resourceManager.PixelShadersCache.Allocate("LightingTonemapper.hlsl", "TonemapperPS");
            m_tmGetAvgLumToken = m_resourceManager.ComputeShadersCache.Allocate("LightingTonemapper.hlsl", "GetAvgLum");
            m_tmComputeLumAndBrightToken = m_resourceManager.ComputeShadersCache.Allocate("LightingTonemapper.hlsl", "ComputeLuminanceAndBright");
            m_tmAddToken = m_resourceManager.ComputeShadersCache.Allocate("LightingTonemapper.hlsl", "Add");
            m_tmBlurHorizontalToken = m_resourceManager.ComputeShadersCache.Allocate("LightingTonemapper.hlsl", "BlurHorizontal");
            m_tmBlurVerticalToken = m_resourceManager.ComputeShadersCache.Allocate("LightingTonemapper.hlsl", "BlurVertical");
        }

        /// <summary>
        /// Computes half the viewport size in each dimension, clamped to at least 1, as R32_Float
        /// for the resource and all views, bindable as UAV, SRV and render target. For example, a
        /// 1919x1080 viewport gives 959x540 through integer division, and a 1x1 viewport gives 1x1
        /// rather than 0x0.
        /// </summary>
        private static RenderBuffer2DDescription GetDesc1(GalmeRel.Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
        {
            var desc = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
            var width = viewports[viewportIndex].Width;
            var height = viewports[viewportIndex].Height;
            desc.Width = System.Math.Max(width / 2, 1);
            desc.Height = System.Math.Max(height / 2, 1);
            desc.ResourceFormat = Format.R32_Float;
            desc.RtvFormat = Format.R32_Float;
            desc.SrvFormat = Format.R32_Float;
            desc.UavFormat = Format.R32_Float;
            desc.BindFlags = BindFlags.UnorderedAccess | BindFlags.ShaderResource | BindFlags.RenderTarget;
            return desc;
        }

        /// <summary>
        /// Builds on GetDesc1, so size and bind flags are the same. For a 1920x1080 viewport the
        /// four mips are 960x540, 480x270, 240x135 and 120x67.
        /// </summary>
        private static RenderBuffer2DDescription GetDesc2(GalmeRel.Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
        {
            var desc = GetDesc1(viewports, viewportIndex, isSimultaneousViewportsPass);
            desc.MipLevels = 4;
            desc.ResourceFormat = Format.R16G16B16A16_Float;
            desc.RtvFormat = Format.R16G16B16A16_Float;
            desc.SrvFormat = Format.R16G16B16A16_Float;
            desc.UavFormat = Format.R16G16B16A16_Float;
            return desc;
        }

        /// <summary>
        /// Maps TmBloomConstants with WriteDiscard, marshals the struct into it and unmaps, so the
        /// struct must not exceed the 112-byte buffer. It then binds the buffer to slot 2 of the
        /// compute and pixel stages on the manager's context. Call it before dispatching or drawing
        /// the tonemapper shaders.
        /// </summary>
        public void SetupTonemapperConstants(TonemapperConstants constants)
        {
            var mappedConstants = m_resourceManager.Context.MapSubresource(TmBloomConstants, 0, MapMode.WriteDiscard, SharpDX.Direct3D11.MapFlags.None);
            System.Runtime.InteropServices.Marshal.StructureToPtr(constants, mappedConstants.DataPointer, false);
            m_resourceManager.Context.UnmapSubresource(TmBloomConstants, 0);

            m_resourceManager.Context.ComputeShader.SetConstantBuffer(2, TmBloomConstants);
            m_resourceManager.Context.PixelShader.SetConstantBuffer(2, TmBloomConstants);
        }
        
        /// <summary>
        /// Casts the four ints to uint, so negative values would wrap to large numbers. The values
        /// are uploaded the same way into TmCSConstants and bound to slot 1 of both stages.
        /// </summary>
        public void SetupTonemapperConstants2(int viewportWidth, int viewportHeight, int mipLevel0, int mipLevel1)
        {
            TonemapperConstants2 tmCSConstants = new TonemapperConstants2 {
                viewportWidth  = (uint)viewportWidth,
                viewportHeight = (uint)viewportHeight,
                mipLevel0 = (uint)mipLevel0,
                mipLevel1 = (uint)mipLevel1
            };
            var mappedConstants = m_resourceManager.Context.MapSubresource(TmCSConstants, 0, MapMode.WriteDiscard, SharpDX.Direct3D11.MapFlags.None);
            System.Runtime.InteropServices.Marshal.StructureToPtr(tmCSConstants, mappedConstants.DataPointer, false);
            m_resourceManager.Context.UnmapSubresource(TmCSConstants, 0);

            m_resourceManager.Context.ComputeShader.SetConstantBuffer(1, TmCSConstants);
            m_resourceManager.Context.PixelShader.SetConstantBuffer(1, TmCSConstants);
        }

        /// <summary>
        /// Frees each per-viewport texture token and nulls its slot, disposes both constant
        /// buffers, then frees the six shader tokens.
        /// </summary>
        public override void Dispose()
        {
            for (int i = 0; i < m_luminanceBuffersTokens.Length; ++i)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_luminanceBuffersTokens[i]);
                m_luminanceBuffersTokens[i] = null;
            }
            for (int i = 0; i < m_summedBuffersTokens.Length; ++i)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_summedBuffersTokens[i]);
                m_summedBuffersTokens[i] = null;
            }
            for (int i = 0; i < m_blurredHBuffersTokens.Length; ++i)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_blurredHBuffersTokens[i]);
                m_blurredHBuffersTokens[i] = null;
            }
            for (int i = 0; i < m_blurredHVBuffersTokens.Length; ++i)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_blurredHVBuffersTokens[i]);
                m_blurredHVBuffersTokens[i] = null;
            }
            for (int i = 0; i < m_brightBuffersTokens.Length; ++i)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_brightBuffersTokens[i]);
                m_brightBuffersTokens[i] = null;
            }
            for (int i = 0; i < m_lockedLuminanceBuffersTokens.Length; ++i)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_lockedLuminanceBuffersTokens[i]);
                m_lockedLuminanceBuffersTokens[i] = null;
            }

            TmCSConstants.Dispose();
            TmBloomConstants.Dispose();

            m_resourceManager.PixelShadersCache.Free(m_toneMapWithBloomPSToken);
            m_resourceManager.ComputeShadersCache.Free(m_tmGetAvgLumToken);
            m_resourceManager.ComputeShadersCache.Free(m_tmComputeLumAndBrightToken);
            m_resourceManager.ComputeShadersCache.Free(m_tmAddToken);
            m_resourceManager.ComputeShadersCache.Free(m_tmBlurHorizontalToken);
            m_resourceManager.ComputeShadersCache.Free(m_tmBlurVerticalToken);
        }
    }
}
