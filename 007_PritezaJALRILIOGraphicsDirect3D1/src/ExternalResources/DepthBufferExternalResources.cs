/*
 * Holds a render view's depth-stencil buffers: one per viewport in sequential passes, or a single
 * shared array in parallel passes. They are taken from the depth buffer cache in the constructor
 * and returned in Dispose. Each buffer starts from the base class's default description with a
 * 24-bit depth, 8-bit stencil layout.
 */
using System;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class DepthBufferExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// Its length equals GetNumberSeparatedBuffers, so in parallel mode only index 0 is valid
        /// for GetBuffer.
        /// </summary>
        private readonly ICachedResourceToken[] m_dsTokens;

        /// <summary>
        /// Returns the Zbuffer for viewport i. Note that depending on whether the view is in simultaneous or separated pass mode the Zbuffer may be shared between multiple viewport
        /// So Viewport[i] may not have a dedicated Zbuffer.
        /// View <see cref="GetNumberSeparatedBuffers(GalmeRel.Rectangle[], bool)"/>
        /// </summary>
        /// <param name="viewportIndex"></param>
        /// <returns></returns>
        public RenderDepthBuffer GetBuffer(int viewportIndex)
        {
            return m_resourceManager.RenderDepthBufferCache[m_dsTokens[viewportIndex]];
        }

        public DepthBufferExternalResources(Direct3D11ResourceManager resourceManager, GalmeRel.Rectangle[] viewports,
            bool isSimultaneousViewportsPass, int sampleCount, int sampleQuality) : base(resourceManager, viewports)
        {
            int numBuffers = GetNumberSeparatedBuffers(viewports, isSimultaneousViewportsPass);
            m_dsTokens = new ICachedResourceToken[numBuffers];
            for (int i = 0; i < numBuffers; i++)
            {
                RenderBuffer2DDescription depthBufferDesc = GetDepthBufferDesc(viewports, i, isSimultaneousViewportsPass);
                // Sample settings are copied as given. Above one sample the views switch to their
                // multisampled dimensions, which a multisampled texture requires.
                depthBufferDesc.SampleCount = sampleCount;
                depthBufferDesc.SampleQuality = sampleQuality;
                if (sampleCount > 1)
                {
                    depthBufferDesc.SrvDimension = SharpDX.Direct3D.ShaderResourceViewDimension.Texture2DMultisampled;
                    depthBufferDesc.DsvDimension = SharpDX.Direct3D11.DepthStencilViewDimension.Texture2DMultisampled;
                }
                // Priorities count down from int.MaxValue - 16, one per buffer, and also form the
                // cache label. Example: the third buffer gets int.MaxValue - 18.
                int cachePriority = int.MaxValue - 16 - i;
                m_dsTokens[i] = m_resourceManager.RenderDepthBufferCache.Allocate(depthBufferDesc, cachePriority, "Z-Buffer#" + cachePriority);
            }
        }

        public static RenderBuffer2DDescription GetDepthBufferDesc(GalmeRel.Rectangle[] viewports, int viewportIndex,
            bool isSimultaneousViewportsPass)
        {
            RenderBuffer2DDescription bufferDescription = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
            // The typeless resource is bound as D24_UNorm_S8_UInt for depth-stencil writes and
            // read as R24_UNorm_X8_Typeless, which exposes depth and ignores the stencil bits.
            bufferDescription.ResourceFormat = SharpDX.DXGI.Format.R24G8_Typeless;
            bufferDescription.DsvFormat = SharpDX.DXGI.Format.D24_UNorm_S8_UInt;
            bufferDescription.SrvFormat = SharpDX.DXGI.Format.R24_UNorm_X8_Typeless;
            bufferDescription.BindFlags = SharpDX.Direct3D11.BindFlags.DepthStencil | SharpDX.Direct3D11.BindFlags.ShaderResource;
            return bufferDescription;
        }

        public override void Dispose()
        {
            for (int i = 0; i < m_dsTokens.Length; i++)
            {
                m_resourceManager.RenderDepthBufferCache.Free(m_dsTokens[i]);
                // Tokens are cleared after freeing, so GetBuffer after Dispose no longer looks up
                // a released entry.
                m_dsTokens[i] = default;
            }
        }
    }
}
