/*
 * Creates the tonemapper resources for a render view, but only when the view's flags include
 * advanced rendering. TryAllocate asks AreResourcesAvailable, then builds a
 * TonemapperExternalResources from the shared resource manager, the view's viewports and whether
 * the viewports pass runs in parallel. AreResourcesAllocatedByMyself recognizes that type.
 */
using System;

using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class TonemapperExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;

        public TonemapperExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        #region RenderViewExternalResourcesAllocatorBase

        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                if (AreResourcesAvailable(info))
                {
                    // Only ViewportsPassMode.Parallel counts as simultaneous, and the flag is
                    // passed on to the texture descriptions.
                    var isSimultaneousViewportsPass = info.ViewportsPassMode == ViewportsPassMode.Parallel;
                    externalResources = new TonemapperExternalResources(m_resourceManager, info.Viewports, isSimultaneousViewportsPass);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any exception from construction is logged by message only and becomes a false
                // return with a null result.
                VE2Logger.WriteLine("TonemapperExternalResource creation failed. Error: " + e.Message);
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
            return resources is TonemapperExternalResources;
        }

        #endregion
    }
}
