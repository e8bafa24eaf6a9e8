/*
 * Creates one LDR render chain per buffer slot in the resource manager's RenderChainCache,
 * mirroring the HDR chain class but with an 8-bit format. The constructor sizes the token array
 * with GetNumberSeparatedBuffers and builds each chain from GetBufferDesc. GetRenderChain resolves
 * a token through the cache on each call, and Dispose frees the tokens.
 * LdrRenderChainExternalResourcesAllocator creates an instance only when the view carries the
 * advanced rendering flag. It passes the simultaneous layout when viewports run in parallel, and
 * turns any construction exception into a logged failure.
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
    public class LdrRenderChainExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// Holds one RenderChainCache token per slot.
        /// </summary>
        private readonly ICachedResourceToken[] m_ldrBuffersTokens;

        public LdrRenderChainExternalResources(Direct3D11ResourceManager resourceManager, Rectangle[] viewports, bool isSimultaneousViewportsPass)
            : base(resourceManager, viewports)
        {
            int numBuffers = GetNumberSeparatedBuffers(viewports, isSimultaneousViewportsPass);
            m_ldrBuffersTokens = new ICachedResourceToken[numBuffers];

            for (int viewportIndex = 0; viewportIndex < numBuffers; viewportIndex++)
            {
                RenderBuffer2DDescription bufferDesc = GetBufferDesc(viewports, viewportIndex, isSimultaneousViewportsPass);
                // Ids count down from 2147483623, which is four below the HDR chain's base in the
                // same cache: slot 0 gets 2147483623 and slot 1 gets 2147483622.
                int id = 2147483623 - viewportIndex;
                m_ldrBuffersTokens[viewportIndex] = m_resourceManager.RenderChainCache.Allocate(bufferDesc, id, "LDR#"+id);
            }            
        }

        /// <summary>
        /// Same shape as the HDR description but with four 8-bit unsigned-normalized channels,
        /// which is 4 bytes per pixel instead of 8.
        /// </summary>
        public static RenderBuffer2DDescription GetBufferDesc(Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
        {
            RenderBuffer2DDescription bufferDesc = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
            bufferDesc.ResourceFormat = Format.R8G8B8A8_UNorm;
            bufferDesc.RtvFormat = Format.R8G8B8A8_UNorm;
            bufferDesc.SrvFormat = Format.R8G8B8A8_UNorm;
            bufferDesc.UavFormat = Format.R8G8B8A8_UNorm;
            bufferDesc.BindFlags = BindFlags.ShaderResource | BindFlags.RenderTarget | BindFlags.UnorderedAccess;
            return bufferDesc;
        }


        /// <summary>
        /// An index outside the token array throws before the cache lookup.
        /// </summary>
        public RenderChain GetRenderChain(int viewportIndex) => m_resourceManager.RenderChainCache[m_ldrBuffersTokens[viewportIndex]];

        /// <summary>
        /// Frees each chain token and nulls the entry; the chains are the only resources held.
        /// </summary>
        public override void Dispose()
        {
            for (int viewportIndex = 0; viewportIndex < m_ldrBuffersTokens.Length; viewportIndex++)
            {
                m_resourceManager.RenderChainCache.Free(m_ldrBuffersTokens[viewportIndex]);
                m_ldrBuffersTokens[viewportIndex] = null;
            }
        }
    }

    public class LdrRenderChainExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;
        public LdrRenderChainExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        /// <summary>
        /// Returns true with a new instance when the view has the advanced rendering flag.
        /// Otherwise, or when construction throws, the out value is null and the result is false.
        /// </summary>
        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                if (AreResourcesAvailable(info))
                {
                    bool isSimultaneousViewportsPass = info.ViewportsPassMode == ViewportsPassMode.Parallel;

                    externalResources = new LdrRenderChainExternalResources(m_resourceManager, info.Viewports, isSimultaneousViewportsPass);
                    return true;
                }
            }
            catch (Exception error)
            {
                // Only the message is logged; the exception does not propagate.
                VE2Logger.WriteLine("PostProcessRenderChainExternalResource creation failed. Error: " + error.Message);
            }

            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            // Uses the same flag as the HDR chain allocator.
            return ((RenderViewFlags)info.Flags).HasAdvancedRenderingFlag();
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is LdrRenderChainExternalResources;
        }
    }
}
