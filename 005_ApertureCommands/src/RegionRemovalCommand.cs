/*
 * Runs MoveRegionToTop on the region given to the constructor or, without one, on the current
 * region, when that region may be reordered in the Fqh direction.
 */
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
    public partial class RegionRemovalCommand : RegionCommandBase2
    {
        /// <summary>
        /// This field is writable so that Reset can clear it, after which the command falls back to
        /// the current region.
        /// </summary>
        private Region targetRegion;

        public RegionRemovalCommand()
        {
        }

        public RegionRemovalCommand(Region region) : this()
        {
            targetRegion = region;
        }

        public override bool IsEnabled

        {
            get
            {
                if (RegionCommands.GetSelectedRegions().Count > 1)
                {
                    return false;
                }

                return true;
            }
        }

        public override bool IsAvailable

        {
            get
            {
                if (targetRegion != null)
                {
                    if (targetRegion.FullArea == null)
                    {
                        return false;
                    }
                }

                // With no target, the current region is tested: a TechnicalRegion is refused
                // first, and a null one reaches CanReorderRegion and yields false.
                Region curRegion = targetRegion ?? RegionCommands.GetCurrentRegion();
                if (curRegion is TechnicalRegion)
                {
                    return false;
                }

                return CanReorderRegion(curRegion, ExportFormat.Fqh);
            }
        }

        protected override void OnInitialize()
        {
            // The move acts on the current region, so a target region is made current first.
            if (targetRegion != null)
                RegionCommands.CurrentRegion = targetRegion;
            RegionCommands.MoveRegionToTop();
        }

        /// <summary>
        /// Clearing the target after the base reset makes a reused instance act on the current
        /// region.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            targetRegion = null;
        }
    }
}
