/*
 * Decides whether a render view needs diagnostics buffers and, if it does, creates
 * DiagnosticsBufferExternalResources with the shared resource manager. Allocation happens only
 * when the view has a diagnostics flag and runs in monoscopic mode. Resources of that type that
 * already exist are always reported as needing no changes.
 */
using Priteza.JALRILIO.Views;
using Priteza.JALRILIO.Tools;
using System;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class DiagnosticsBufferExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;

        public DiagnosticsBufferExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        /// <summary>
        /// An exception thrown during construction is logged and turned into a false result with
        /// null, the same outcome as when no resources are needed.
        /// </summary>
        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                if (AreResourcesAvailable(info))
                {
                    externalResources = new DiagnosticsBufferExternalResources(m_resourceManager, info);
                    return true;
                }
            }
            catch (Exception ex)
            {
                VE2Logger.WriteLine("HbaoExternalResource creation failed. Error: " + ex.Message);
            }
            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            return ((RenderViewFlags)info.Flags).HasAnyDiagnosticsBufferFlag()
                && info.MultiViewportMode == MultiViewportMode.Monoscopic;
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is DiagnosticsBufferExternalResources;
        }

        /// <summary>
        /// Returns the same state whatever the view's current flags or viewports are.
        /// </summary>
        protected override RenderViewResourceRelativityState GetRelativityStateForResoucesAllocatedByMyself(IRenderViewInfo info, IRenderViewExternalResources resources)
        {
            return RenderViewResourceRelativityState.NoChangesRequired;
        }
    }
}
