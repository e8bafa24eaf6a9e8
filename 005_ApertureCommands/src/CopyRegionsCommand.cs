/*
 * Builds clipboard data from the selection and puts it on the framework clipboard. With more than
 * one selected region, each one is copied, and the copy's areas are moved into view coordinates
 * using the matrix of the view that shows the region. With one region or none selected, only the
 * current region is copied, untransformed.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    public class CopyRegionsCommand : RegionCommandBase2
    {
        public override bool IsAvailable
        {
            get
            {
                return base.IsAvailable;
            }
        }

        protected override void OnInitialize()
        {
            Priteza.Framework.Clipboard.Clipboard.SetData(BuildClipboardData());
        }

        internal static Region GetCurrentRegion()
        {
            return RegionCommands.GetCurrentRegion();
        }

        internal static IClipboardData BuildClipboardData()
        {
            RegionList regionClipboardObject = new RegionList();
            var selectedRegions = RegionCommands.GetSelectedRegions();
            if (selectedRegions.Count > 1)
            {
                foreach (Region r in selectedRegions)
                {
                    Region region = Copier.Copy(r);
                    // A region that is not found in any view under the current view mode and plane
                    // distance is skipped, so the list can hold fewer regions than were selected.
                    RegionInView rInView = RegionHelpers.FindViewContainingRegion(r, Priteza.Framework.Get.UIManager.ViewMode, Priteza.Framework.Get.UIManager.DistanceBetweenPlanes);

                    if (rInView != null)
                    {
                        // The copy's areas are transformed, not the original's, and each area is
                        // transformed only when it is present.
                        if (null != region.FullArea)
                        {
                            region.FullArea.Transform(rInView.Matrix);
                        }

                        if (null != region.Area)
                        {
                            region.Area.Transform(rInView.Matrix);
                        }

                        regionClipboardObject.Add(region);
                    }
                }
            }
            else
            {
                Region clone = Copier.Copy(GetCurrentRegion());
                regionClipboardObject.Add(clone);
            }

            return new ClipboardData(regionClipboardObject);
        }
    }
}
