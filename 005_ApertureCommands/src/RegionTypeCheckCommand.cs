/*
 * Offers conversion of the current region to an isolated region when ChangeRegionTypeCommand
 * allows it, and hands the change itself to that command.
 */
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
    public class RegionTypeCheckCommand : RegionCommandBase2
    {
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
                Region result = RegionCommands.GetCurrentRegion();
                // Without a current region, the conversion check is never reached.
                if (result == null)
                {
                    return false;
                }

                return ChangeRegionTypeCommand.CanConvertRegionType(result, RegionTypes.IsolatedRegion);
            }
        }

        /// <summary>
        /// Converts the current region into an isolated region.
        /// </summary>
        protected override void OnInitialize()
        {
            // The region is read again at run time, so the conversion applies to whichever region
            // is current when the command runs.
            new ChangeRegionTypeCommand("Convert region type", RegionCommands.GetCurrentRegion(), RegionTypes.IsolatedRegion).Invoke(true);
        }
    }
}
