/*
 * Creates the screen-space reflection resources for a render view, but only when the view's flags
 * carry the SSLR flag. TryAllocate asks AreResourcesAvailable, then builds an
 * SslrExternalResources from the shared resource manager and the view's viewports.
 * AreResourcesAllocatedByMyself recognizes its own output by type.
 */
using System;

using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class SslrExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;

        public SslrExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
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
                    // Only ViewportsPassMode.Parallel yields true; every other pass mode yields
                    // false.
                    var hasSimple = info.ViewportsPassMode == ViewportsPassMode.Parallel;
                    externalResources = new SslrExternalResources(m_resourceManager, info.Viewports, hasSimple);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any exception during creation is logged by its message and swallowed, so the
                // caller gets false and a null result instead of a throw.
                VE2Logger.WriteLine("SslrExternalResource creation failed. Error: " + e.Message);
            }

            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            return ((RenderViewFlags)info.Flags).HasSslrFlag();
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is SslrExternalResources;
        }

        #endregion
    }
}
