/*
 * Creates DepthBufferExternalResources for every render view. The MSAA sample count and quality
 * come from the window or offscreen frame buffer helper that matches the view's kind. Errors
 * during creation are logged and turned into a false result with null resources.
 */
using System;
using SharpDX.DXGI;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class DepthBufferExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly GraphicsDeviceManager m_graphicsDeviceManager;

        public DepthBufferExternalResourcesAllocator(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                SharpDX.DXGI.SampleDescription msaaSampleDescription;
                if (info is WindowRenderViewInfo)
                {
                    msaaSampleDescription = WindowFrameBuffer.FindMsaaSampleDescriptionForSimpleRendering(m_graphicsDeviceManager, (RenderViewFlags)info.Flags);
                }
                else if (info is OffscreenRenderViewInfo)
                {
                    msaaSampleDescription = OffscreenFrameBuffer.FindMsaaSampleDescriptionForSimpleRendering(m_graphicsDeviceManager, (RenderViewFlags)info.Flags);
                }
                else
                {
                    // Views that are neither window nor offscreen get a single-sample buffer with
                    // quality 0.
                    msaaSampleDescription = new SampleDescription(1, 0);
                }

                // Parallel mode means one shared depth array for all viewports instead of one
                // buffer per viewport.
                bool isSimultaneousViewportsPass = info.ViewportsPassMode == ViewportsPassMode.Parallel;
                externalResources = new DepthBufferExternalResources(m_graphicsDeviceManager.ResourceManager, info.Viewports,
                    isSimultaneousViewportsPass, msaaSampleDescription.Count, msaaSampleDescription.Quality);
                return true;
            }
            catch (Exception ex)
            {
                VE2Logger.WriteLine("DepthStencilExternalResource creation failed. Error: " + ex.Message);
            }
            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            // Depth buffers have no flag prerequisite, so every view qualifies.
            return true;
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is DepthBufferExternalResources;
        }
    }
}
