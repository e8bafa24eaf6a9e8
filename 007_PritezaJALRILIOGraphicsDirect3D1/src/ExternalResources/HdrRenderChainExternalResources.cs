/*
 * Creates one HDR render chain per buffer slot through the resource manager's RenderChainCache,
 * and frees the chains again in Dispose. The constructor sizes the token array with
 * GetNumberSeparatedBuffers. Each chain is built from GetBufferDesc, a four-channel 16-bit float
 * layout that SslrExternalResources also uses for its work textures.
 * HdrRenderChainExternalResourcesAllocator creates an instance only for render views with the
 * advanced rendering flag. It picks the simultaneous layout when the viewports are passed in
 * parallel.
 */
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;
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
    public class HdrRenderChainExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// Holds one RenderChainCache token per slot, indexed by the same number GetRenderChain
        /// receives.
        /// </summary>
        private readonly ICachedResourceToken[] m_hdrBuffersTokens;

        /// <summary>
        /// Looks the chain up in the cache on every call; an index outside the array throws before
        /// the lookup.
        /// </summary>
        public RenderChain GetRenderChain(int viewportIndex) => m_resourceManager.RenderChainCache[m_hdrBuffersTokens[viewportIndex]];

        public HdrRenderChainExternalResources(Direct3D11ResourceManager resourceManager, Rectangle[] viewports, bool isSimultaneousViewportsPass)
            : base(resourceManager, viewports)
        {
            int numBuffers = GetNumberSeparatedBuffers(viewports, isSimultaneousViewportsPass);
            m_hdrBuffersTokens = new ICachedResourceToken[numBuffers];            
            

            for (int viewportIndex = 0; viewportIndex < numBuffers; viewportIndex++)
            {
                RenderBuffer2DDescription bufferDesc = GetBufferDesc(viewports, viewportIndex, isSimultaneousViewportsPass);

                // Ids count down from 2147483627, so slot 0 gets 2147483627 and slot 2 gets
                // 2147483625. The same id goes into the debug name.
                int id = 2147483627 - viewportIndex;
                m_hdrBuffersTokens[viewportIndex] = m_resourceManager.RenderChainCache.Allocate(bufferDesc, id, "HDR#" + id);
            }                        
        }

        /// <summary>
        /// Public and static because SslrExternalResources builds its work textures from this same
        /// description.
        /// </summary>
        public static RenderBuffer2DDescription GetBufferDesc(Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
        {
            RenderBuffer2DDescription bufferDesc = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
            bufferDesc.ResourceFormat = Format.R16G16B16A16_Float;
            bufferDesc.RtvFormat = Format.R16G16B16A16_Float;
            bufferDesc.SrvFormat = Format.R16G16B16A16_Float;
            bufferDesc.UavFormat = Format.R16G16B16A16_Float;
            bufferDesc.BindFlags = BindFlags.ShaderResource | BindFlags.RenderTarget | BindFlags.UnorderedAccess;
            return bufferDesc;
        }

        /// <summary>
        /// Frees each chain token and clears the entry. No shader or other resource is owned by
        /// this class.
        /// </summary>
        public override void Dispose()
        {
            for (int viewportIndex = 0; viewportIndex < m_hdrBuffersTokens.Length; viewportIndex++)
            {
                m_resourceManager.RenderChainCache.Free(m_hdrBuffersTokens[viewportIndex]);
                m_hdrBuffersTokens[viewportIndex] = null;
            }
        }
    }

    public class HdrRenderChainExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;
        public HdrRenderChainExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        /// <summary>
        /// On success the out value holds a new instance and the result is true. Otherwise,
        /// including when construction throws, it is null and the result is false.
        /// </summary>
        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                if (AreResourcesAvailable(info))
                {
                    bool isSimultaneousViewportsPass = info.ViewportsPassMode == ViewportsPassMode.Parallel;

                    externalResources = new HdrRenderChainExternalResources(m_resourceManager, info.Viewports, isSimultaneousViewportsPass);
                    return true;
                }
            }
            catch (Exception error)
            {
                // Logs only the message and swallows the exception.
                VE2Logger.WriteLine("HdrBufferExternalResource creation failed. Error: " + error.Message);
            }

            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            // The LDR chain allocator tests this same flag, so both chains are requested for the
            // same views.
            return ((RenderViewFlags)info.Flags).HasAdvancedRenderingFlag();
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is HdrRenderChainExternalResources;
        }
    }
}
