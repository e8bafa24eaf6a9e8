/*
 * Puts clipboard data built by CopyRegionsCommand onto the application clipboard. It is available
 * only for a border region that has a parent region, so a top-level region or any non-border
 * region yields false.
 */
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;

namespace ApertureCommands
{
    public class BorderRegionCommand : RegionCommandBase4
    {
        protected override void OnInitialize()
        {
            Priteza.Framework.Clipboard.Clipboard.SetData(CopyRegionsCommand.BuildClipboardData());
        }

        public override bool IsAvailable
        {
            get
            {
                Region curRegion = CopyRegionsCommand.GetCurrentRegion();
                if (curRegion == null)
                    return false;
                if (curRegion.ParentRegion == null)
                    return false;
                if (curRegion is IBorder)
                    return true;
                return false;
            }
        }
    }
}
