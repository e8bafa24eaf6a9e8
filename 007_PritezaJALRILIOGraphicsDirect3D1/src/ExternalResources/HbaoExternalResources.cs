/*
 * Builds and releases the per-viewport GPU textures and the pixel shader used by an HBAO lighting
 * pass. Each resource is held as a token into the resource manager's caches. The constructor sizes
 * every token array with GetNumberSeparatedBuffers. For each slot it allocates a GI map, two Z
 * buffers, an intermediate buffer and, when asked, a linear depth buffer, then creates
 * HbaoResources and the compose shader. Getters look the token up in the cache on each call, and
 * Dispose frees every token that was allocated. HbaoExternalResourcesAllocator creates an instance
 * only for render views with the HBAO flag, and it always passes false for the linear depth
 * buffers.
 */
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System;
using Rectangle = GalmeRel.Rectangle;
using BindFlags = SharpDX.Direct3D11.BindFlags;
using Format = SharpDX.DXGI.Format;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    /// <summary>
    /// Owns the HBAO render targets for one render view; every per-slot getter takes an index from
    /// 0 to the buffer count minus one.
    /// </summary>
    public class HbaoExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// All the token arrays below share one length, the buffer count, and are indexed by the
        /// same slot number.
        /// </summary>
        private readonly ICachedResourceToken[] m_zBuffersTokens;
        private readonly ICachedResourceToken[] m_zBuffers2Tokens;
        private readonly ICachedResourceToken[] m_intermediateBuffersTokens;
        /// <summary>
        /// Stays null unless the constructor was asked to allocate linear depth buffers;
        /// IsLinDepthBufferInitilized tests exactly this.
        /// </summary>
        private readonly ICachedResourceToken[] m_linDepthBuffersTokens;

        private readonly ICachedResourceToken[] m_giMapTokens;
        private readonly ICachedResourceToken m_composeAlbedoAndGlobalAmbientPSToken;

        public HbaoResources HbaoResources
        {
            get;
        }

        /// <summary>
        /// Resolved through PixelShadersCache on every access, so the token is the only handle the
        /// instance keeps.
        /// </summary>
        public PixelShader ComposeAlbedoAndGlobalAmbientPS => m_resourceManager.PixelShadersCache[m_composeAlbedoAndGlobalAmbientPSToken];

        public bool IsLinDepthBufferInitilized => m_linDepthBuffersTokens != null;

        /// <summary>
        /// An index outside the token array throws IndexOutOfRangeException before the cache is
        /// reached.
        /// </summary>
        public RenderTexture2D GetZBuffer(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_zBuffersTokens[viewportIndex]];
        public RenderTexture2D GetZBuffer2(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_zBuffers2Tokens[viewportIndex]];
        public RenderTexture2D GetIntermediateBuffer(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_intermediateBuffersTokens[viewportIndex]];

        public RenderTexture2D GetLinDepthBuffer(int viewportIndex)
        {
            // Guards against the null array, so a caller gets an InvalidOperationException rather
            // than a NullReferenceException.
            if (!IsLinDepthBufferInitilized)
                throw new InvalidOperationException("Linearize Z Buffer is not initialized.");
            return m_resourceManager.RenderTexture2DCache[m_linDepthBuffersTokens[viewportIndex]];
        }
        public RenderTexture2D GetGiMap(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_giMapTokens[viewportIndex]];

        public HbaoExternalResources(Direct3D11ResourceManager resourceManager, Rectangle[] viewports, bool allocateLinZBuffer,
            bool isSimultaneousViewportsPass) : base(resourceManager, viewports)
        {
            // Every token array gets this length, so Dispose can walk all of them in one loop
            // bounded by m_zBuffersTokens.Length.
            int numBuffers = GetNumberSeparatedBuffers(viewports, isSimultaneousViewportsPass);
            m_zBuffersTokens = new ICachedResourceToken[numBuffers];     
            m_zBuffers2Tokens = new ICachedResourceToken[numBuffers];     
            m_intermediateBuffersTokens = new ICachedResourceToken[numBuffers];     

            if (allocateLinZBuffer)
            {
                m_linDepthBuffersTokens = new ICachedResourceToken[numBuffers];                           
            }
            m_giMapTokens = new ICachedResourceToken[numBuffers];

            for (int viewportIndex = 0; viewportIndex < numBuffers; viewportIndex++)
            {                
                // One description is shared by both Z buffers and the intermediate buffer: two
                // 16-bit float channels, bindable as shader resource, render target and unordered
                // access.
                RenderBuffer2DDescription bufferDesc = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
                bufferDesc.ResourceFormat = Format.R16G16_Float;
                bufferDesc.RtvFormat = Format.R16G16_Float;
                bufferDesc.SrvFormat = Format.R16G16_Float;
                bufferDesc.UavFormat = Format.R16G16_Float;
                bufferDesc.BindFlags = BindFlags.ShaderResource | BindFlags.RenderTarget | BindFlags.UnorderedAccess;

                // The linear depth description keeps the rest of bufferDesc's settings but sets
                // all four formats to a single 32-bit float channel.
                RenderBuffer2DDescription linearDepthBufferDesc = bufferDesc;
                linearDepthBufferDesc.ResourceFormat = Format.R32_Float;
                linearDepthBufferDesc.RtvFormat = Format.R32_Float;
                linearDepthBufferDesc.SrvFormat = Format.R32_Float;
                linearDepthBufferDesc.UavFormat = Format.R32_Float;


                // The GI map takes its layout from GetGiMapBufferDesc, not from bufferDesc.
                RenderBuffer2DDescription giMapDesc = GetGiMapBufferDesc(viewports, viewportIndex, isSimultaneousViewportsPass);
                // GI ids count down from just below int.MaxValue: slot 0 gets 2147483607 and slot
                // 1 gets 2147483606. The id is also embedded in the debug name.
                int id = 2147483607 - viewportIndex;
                m_giMapTokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(giMapDesc, id, "HBAO:GI_Buff#"+id);
                // Each slot reserves four consecutive ids, the slot index times four plus 0 to 3.
                // Slot 1 uses 4, 5, 6 and 7, and the last of these stays unused when no linear
                // depth buffer is allocated.
                m_zBuffersTokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(bufferDesc, viewportIndex * 4, "HBAO:Z-Buffer#1#"+viewportIndex);
                m_zBuffers2Tokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(bufferDesc, viewportIndex * 4 + 1, "HBAO:Z-Buffer#2#" + viewportIndex);
                m_intermediateBuffersTokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(bufferDesc, viewportIndex * 4 + 2, "HBAO:Itmd#" + viewportIndex);
               
                if (allocateLinZBuffer)
                {
                    m_linDepthBuffersTokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(linearDepthBufferDesc, viewportIndex * 4 + 3, "HBAO:Lin_Z#" + viewportIndex);
                }
               
            }

            // Created after the textures, with the same manager; Dispose releases it after the
            // textures.
            HbaoResources = new HbaoResources(m_resourceManager);

            // The null is passed in the position where SslrExternalResources passes its shader
            // macro array.
            m_composeAlbedoAndGlobalAmbientPSToken = m_resourceManager.PixelShadersCache.Allocate("LightingGlobalAmbient.hlsl", "ComposeAlbedoAndGlobalAmbientPS", null);
        }

        /// <summary>
        /// Public and static, so the GI map layout can be computed without an instance. It sets no
        /// UAV format or bind flags, so these keep whatever GetDefaultDescription returns.
        /// </summary>
        public static RenderBuffer2DDescription GetGiMapBufferDesc(Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
        {
            RenderBuffer2DDescription giMapDesc = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
            giMapDesc.ResourceFormat = Format.R16G16B16A16_Float;
            giMapDesc.RtvFormat = Format.R16G16B16A16_Float;
            giMapDesc.SrvFormat = Format.R16G16B16A16_Float;
            return giMapDesc;
        }

        /// <summary>
        /// Frees the tokens slot by slot and nulls each array entry, then disposes HbaoResources
        /// and frees the compose shader. Linear depth tokens are freed only when that array exists.
        /// </summary>
        public override void Dispose()
        {
            

            for (int viewportIndex = 0; viewportIndex < m_zBuffersTokens.Length; viewportIndex++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_zBuffersTokens[viewportIndex]);
                m_zBuffersTokens[viewportIndex] = null;

                m_resourceManager.RenderTexture2DCache.Free(m_zBuffers2Tokens[viewportIndex]);
                m_zBuffers2Tokens[viewportIndex] = null;

                m_resourceManager.RenderTexture2DCache.Free(m_intermediateBuffersTokens[viewportIndex]);
                m_intermediateBuffersTokens[viewportIndex] = null;
                if (IsLinDepthBufferInitilized)
                {
                    m_resourceManager.RenderTexture2DCache.Free(m_linDepthBuffersTokens[viewportIndex]);
                    m_linDepthBuffersTokens[viewportIndex] = null;
                }
                m_resourceManager.RenderTexture2DCache.Free(m_giMapTokens[viewportIndex]);
                m_giMapTokens[viewportIndex] = null;
            }
                       

            HbaoResources.Dispose();
            m_resourceManager.PixelShadersCache.Free(m_composeAlbedoAndGlobalAmbientPSToken);
        }
    }

    /// <summary>
    /// Decides for each render view whether HBAO resources are needed, and creates them.
    /// </summary>
    public class HbaoExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;

        public HbaoExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        /// <summary>
        /// Returns true with a new instance when the view has the HBAO flag. Without the flag, or
        /// when construction throws, it sets the out value to null and returns false.
        /// </summary>
        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                if (AreResourcesAvailable(info))
                {
                    // Parallel pass mode switches every buffer description to the
                    // simultaneous-viewports layout.
                    bool isSimultaneousViewportsPass = info.ViewportsPassMode == ViewportsPassMode.Parallel;
                                        
                    // Passing false leaves m_linDepthBuffersTokens null, so GetLinDepthBuffer
                    // throws on every instance created here.
                    externalResources = new HbaoExternalResources(m_resourceManager, info.Viewports, false, isSimultaneousViewportsPass);

                    return true;
                }
            }
            catch (Exception error)
            {
                // Only the exception message is logged. The exception does not propagate, and
                // control falls through to the failure result.
                VE2Logger.WriteLine("HbaoExternalResource creation failed. Error: " + error.Message);
            }

            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            // The HBAO flag on the view is the only condition checked.
            return ((RenderViewFlags)info.Flags).HasHbaoFlag();
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            // Recognises its own output by exact type.
            return resources is HbaoExternalResources;
        }
    }
}
