/*
 * Creates VelocityExternalResources for any view whose flags include TAA, so velocity targets are
 * allocated under the same condition as TaaExternalResourcesAllocator. Parallel viewport mode is
 * passed on as reuseBuffersAmongViewports. Construction errors are logged and turned into false
 * with a null result. A view without the flag also gets false and null, without logging.
 */
using System;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;


namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class VelocityExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;

        public VelocityExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                if (AreResourcesAvailable(info))
                {
                    var isSimultaneousViewportsPass = info.ViewportsPassMode == ViewportsPassMode.Parallel;
                    externalResources = new VelocityExternalResources(m_resourceManager, info.Viewports, isSimultaneousViewportsPass);
                    return true;
                }
            }
            catch (Exception ex) 
            {
                VE2Logger.WriteLine("VelocityExternalResources creation failed. Error: " + ex.Message);
            }

            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            // Tests the TAA flag, the same check TaaExternalResourcesAllocator uses.
            return ((RenderViewFlags)info.Flags).HasTaaFlag();
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is VelocityExternalResources;
        }
    }
}
