/*
 * With any regions selected, moves them backward together; with none, centers the current region
 * vertically. It is offered whenever a selection exists and otherwise only when there is a current
 * region.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
    public class SelectionApplyAltCommand : RegionCommandBase2
    {
        public override bool IsAvailable
        {
            get
            {
                if (RegionCommands.GetSelectedRegions().Count > 0)
                {
                    return true;
                }

                return base.IsAvailable;
            }
        }

        protected override void OnInitialize()
        {
            // The selection is read once, and the same list serves both for the test and for the
            // move.
            List<Region> selectedRegions = RegionCommands.GetSelectedRegions();

            if (selectedRegions.Count > 0)
            {
                RegionCommands.MoveRegionsBackward(selectedRegions);
            }
            else
            {
                RegionCommands.CenterRegionVertically(Priteza.Framework.Get.CurRegion);
            }
        }
    }
}
