/*
 * Decides whether a render view gets FXAA resources and creates them. TryAllocate checks the
 * view's FXAA flag and constructs FxaaExternalResources when it is set. Any exception during
 * construction becomes a logged false result. The overrides let the base class recognise these
 * resources by type and report NoChangesRequired for them, whatever the view info.
 */
using System;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class FxaaExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;

        public FxaaExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                // A view without the flag gets false and a null result, with no log entry.
                if (AreResourcesAvailable(info))
                {
                    externalResources = new FxaaExternalResources(m_resourceManager);
                    return true;
                }
            }
            catch (Exception ex) 
            {
                // Only the message is logged and the exception is not rethrown, so the caller sees
                // false and null.
                VE2Logger.WriteLine("FxaaExternalResources creation failed. Error: " + ex.Message);
            }

            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            return ((RenderViewFlags)info.Flags).HasFxaaFlag();
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is FxaaExternalResources;
        }

        protected override RenderViewResourceRelativityState GetRelativityStateForResoucesAllocatedByMyself(IRenderViewInfo info, IRenderViewExternalResources resources)
        {
            return RenderViewResourceRelativityState.NoChangesRequired;
        }
    }
}
