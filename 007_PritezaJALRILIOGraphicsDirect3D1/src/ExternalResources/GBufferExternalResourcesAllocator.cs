/*
 * Creates GBufferExternalResources for render views that carry the advanced rendering flag, sizing
 * them from the view's viewports and pass mode. Views without the flag get no G-buffer, and
 * creation errors are logged and reported as false with null resources.
 */
using System;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class GBufferExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;

        public GBufferExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                // Reuses the availability check, so a view without the flag ends with false and
                // null instead of an exception.
                if (AreResourcesAvailable(info))
                {
                    bool isSimultaneousViewportsPass = info.ViewportsPassMode == ViewportsPassMode.Parallel;
                    externalResources = new GBufferExternalResources(m_resourceManager, info.Viewports, isSimultaneousViewportsPass);
                    return true;
                }
            }
            catch (Exception ex)
            {
                VE2Logger.WriteLine("GBufferExternalResource creation failed. Error: " + ex.Message);
            }
            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            return ((RenderViewFlags)info.Flags).HasAdvancedRenderingFlag();
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is GBufferExternalResources;
        }
    }
}
