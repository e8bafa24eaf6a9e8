/*
 * Gates creation of RenderingStylesExternalResources on the view's rendering-styles flag and
 * supplies the resource and asset managers those resources need. TryAllocate returns true with a
 * new instance. It returns false with null when the flag is absent or construction throws, and in
 * the throwing case the error message is logged. Resources it created are recognised by type and
 * reported as needing no changes for any view info.
 */
using System;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class RenderingStylesExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;
        /// <summary>
        /// Passed to each new instance, which loads and later frees its textures through it.
        /// </summary>
        private readonly Direct3D11AssetManager m_assetManager;
        
        public RenderingStylesExternalResourcesAllocator(Direct3D11ResourceManager resourceManager, Direct3D11AssetManager assetManager)
        {
            m_resourceManager = resourceManager;
            m_assetManager = assetManager;
        }

        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                // Without the flag the result is false and null, with no log entry.
                if (AreResourcesAvailable(info))
                {
                    externalResources = new RenderingStylesExternalResources(m_resourceManager, m_assetManager);
                    return true;
                }
            }
            catch (Exception ex) 
            {
                // The exception is not rethrown. Callers only see false and a null result.
                VE2Logger.WriteLine("RenderingStylesExternalResources creation failed. Error: " + ex.Message);
            }

            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            return ((RenderViewFlags)info.Flags).HasRenderingStylesFlag();
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is RenderingStylesExternalResources;
        }

        protected override RenderViewResourceRelativityState GetRelativityStateForResoucesAllocatedByMyself(IRenderViewInfo info, IRenderViewExternalResources resources)
        {
            return RenderViewResourceRelativityState.NoChangesRequired;
        }
    }
}
