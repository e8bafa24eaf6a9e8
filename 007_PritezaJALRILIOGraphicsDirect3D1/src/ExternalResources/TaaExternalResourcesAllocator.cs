/*
 * Creates TaaExternalResources for views whose flags include TAA. It passes on the view's
 * viewports, its ID, and whether the viewports are drawn in parallel. A failure during
 * construction is logged and reported as false with a null result. A view without the flag gets
 * the same result without the log entry.
 */
using System;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;


namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class TaaExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;

        public TaaExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                if (AreResourcesAvailable(info))
                {
                    // Only Parallel counts as a simultaneous pass. Every other mode is treated as
                    // separate.
                    var isSimultaneousViewportsPass = info.ViewportsPassMode == ViewportsPassMode.Parallel;
                    externalResources = new TaaExternalResources(m_resourceManager, info.Viewports, 
                        info.ViewID, isSimultaneousViewportsPass);
                    return true;
                }
            }
            catch (Exception ex) 
            {
                VE2Logger.WriteLine("TaaExternalResources creation failed. Error: " + ex.Message);
            }

            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            return ((RenderViewFlags)info.Flags).HasTaaFlag();
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is TaaExternalResources;
        }
    }
}
