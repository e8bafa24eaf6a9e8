/*
 * Runs SendRegionToBack on the region given to the constructor or, without one, on the current
 * region, when that region may be reordered in the Fqj direction.
 */
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
    public partial class RegionInsertCommand : RegionCommandBase2
    {
        /// <summary>
        /// Fixed at construction; null means the command works on whatever region is current.
        /// </summary>
        private readonly Region targetRegion;

        public RegionInsertCommand()
        {
        }

        public RegionInsertCommand(Region region) : this()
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
                // A given target needs a FullArea, but the current region is not held to this
                // rule.
                if (targetRegion != null)
                {
                    if (targetRegion.FullArea == null)
                    {
                        return false;
                    }
                }

                Region curRegion = targetRegion ?? RegionCommands.GetCurrentRegion();
                // Technical regions are refused; a null region falls through to CanReorderRegion,
                // which returns false for it.
                if (curRegion is TechnicalRegion)
                {
                    return false;
                }

                return CanReorderRegion(curRegion, ExportFormat.Fqj);
            }
        }

        protected override void OnInitialize()
        {
            // The move acts on the current region, so a target region is made current first.
            if (targetRegion != null)
                RegionCommands.CurrentRegion = targetRegion;
            RegionCommands.SendRegionToBack();
        }
    }
}
