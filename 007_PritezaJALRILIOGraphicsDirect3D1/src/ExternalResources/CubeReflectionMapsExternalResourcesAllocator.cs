/*
 * Decides whether a render view gets reflection cube maps and how many of each tier, then builds
 * CubeReflectionMapsExternalResources to match. The same CalculateNumberMaps rule drives creation,
 * the availability check and the reallocation check, so all three agree on the counts. Failures
 * during creation are logged and reported as false instead of being thrown.
 */
using System;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class CubeReflectionMapsExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        /// <summary>
        /// Cap on HQ maps; at 1, at most one of the requested amount goes to HQ and the remainder
        /// to LQ.
        /// </summary>
        private const int NUMBER_HQ_MAPS = 1;

        private readonly Direct3D11ResourceManager m_resourceManager;
        /// <summary>
        /// Total number of cube maps requested per view, split between the tiers by
        /// CalculateNumberMaps.
        /// </summary>
        private readonly int m_amount;

        public CubeReflectionMapsExternalResourcesAllocator(Direct3D11ResourceManager resourceManager, int amount)
        {
            m_resourceManager = resourceManager;
            m_amount = amount;
        }

        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                RenderViewFlags flags = (RenderViewFlags)info.Flags;

                CalculateNumberMaps(flags, m_amount, info.Quality, out int numberHqMaps, out int numberLqMaps);
                // When both counts are zero the method falls through and reports no resources, the
                // same result as a caught exception.
                if (numberHqMaps > 0 || numberLqMaps > 0)
                {
                    bool createNormalsBuffer = (flags).HasCubeMapNormalBufferFlag();
                    bool isSimultaneousViewportsPass = info.ViewportsPassMode == ViewportsPassMode.Parallel;

                    externalResources = new CubeReflectionMapsExternalResources(m_resourceManager, numberHqMaps, numberLqMaps,
                        createNormalsBuffer, info.Quality, isSimultaneousViewportsPass);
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

        private static void CalculateNumberMaps(RenderViewFlags flags, int amount, ResourceQuality quality,
            out int numberHqMaps, out int numberLqMaps)
        {
            // Both tiers need the advanced rendering flag and the cube-map HQ flag. Example:
            // amount 4 at Medium gives 1 HQ and 3 LQ, both under the cap of 5, so 1 and 3 are
            // kept. Amount 1 gives 1 HQ and 0 LQ, and the test below then yields 0 for both.
            int numHqMaps = flags.HasAdvancedRenderingFlag() && flags.HasCubeMapHQFlag() ?
                Math.Min(amount, NUMBER_HQ_MAPS) : 0;
            int numLqMaps = flags.HasAdvancedRenderingFlag() && flags.HasCubeMapHQFlag() ?
                amount - numHqMaps : 0;

            // Per-tier caps of 1, 5, 9 and 17 maps apply only when both counts are positive;
            // otherwise neither tier gets any.
            if (numHqMaps > 0 && numLqMaps > 0)
            {
                switch (quality)
                {
                    case ResourceQuality.Low:
                        numberHqMaps = Math.Min(numHqMaps, 1); numberLqMaps = Math.Min(numLqMaps, 1);
                        break;
                    case ResourceQuality.Medium:
                        numberHqMaps = Math.Min(numHqMaps, 5); numberLqMaps = Math.Min(numLqMaps, 5);
                        break;
                    case ResourceQuality.High:
                        numberHqMaps = Math.Min(numHqMaps, 9); numberLqMaps = Math.Min(numLqMaps, 9);
                        break;
                    case ResourceQuality.Ultra:
                        numberHqMaps = Math.Min(numHqMaps, 17); numberLqMaps = Math.Min(numLqMaps, 17);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(quality), quality, null);
                }
            }
            else
            {
                numberHqMaps = 0;
                numberLqMaps = 0;
            }
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            CalculateNumberMaps((RenderViewFlags)info.Flags, m_amount, info.Quality, out int numberHqMaps, out int numberLqMaps);
            return numberHqMaps > 0 || numberLqMaps > 0;
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            return resources is CubeReflectionMapsExternalResources;
        }

        protected override RenderViewResourceRelativityState GetRelativityStateForResoucesAllocatedByMyself(IRenderViewInfo info,
            IRenderViewExternalResources resources)
        {
            CubeReflectionMapsExternalResources existingResources = (CubeReflectionMapsExternalResources)resources;
            CalculateNumberMaps((RenderViewFlags)info.Flags, m_amount, info.Quality, out int numberHqMaps, out int numberLqMaps);

            // A change in either count, the normal-buffer flag or the quality forces a new
            // allocation. The viewports pass mode is not compared, so changing it alone keeps the
            // existing buffers.
            if (existingResources.NumberHqMaps != numberHqMaps || existingResources.NumberLqMaps != numberLqMaps ||
                existingResources.HasNormalsBuffer != ((RenderViewFlags)info.Flags).HasCubeMapNormalBufferFlag() || existingResources.Quality != info.Quality)
                return RenderViewResourceRelativityState.ReallocationRequired;

            return RenderViewResourceRelativityState.NoChangesRequired;
        }
    }
}
