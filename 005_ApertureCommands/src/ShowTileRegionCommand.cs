/*
 * Opens the tile region toolbar for the tile region under the cursor. It looks among the regions
 * shown for the current view mode and plane distance, and needs at most one selected region.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    public class ShowTileRegionCommand : RegionCommandBase2
    {
        public override bool IsEnabled
        {
            get
            {
                if (RegionCommands.GetSelectedRegions().Count > 1)
                {
                    return false;
                }

                return GetTileUnderCursor() != null;
            }
        }

        public override bool IsAvailable
        {
            get
            {
                return IsEnabled;
            }
        }

        protected override void OnInitialize()
        {
            TileRegion tileRegion;
            RegionInView regionInView;
            RegionHelpers.LocateTileRegion(RegionHelpers.GetRegionsInView(Priteza.Framework.Get.UIManager.ViewMode, Priteza.Framework.Get.UIManager.DistanceBetweenPlanes), CursorPosition, out tileRegion, out regionInView);
            if (tileRegion == null)
            {
                return;
            }

            // Calls the region editor operation by its signature string. It passes the region,
            // whether the view's coordinate system is inverted, and the region as placed in the
            // view.
            Priteza.Framework.Get.OperationManager.Execute("void RegionEditor::ShowTileRegionToolBar(TileRegion, bool, RegionInView)", new object[] { tileRegion, ((Priteza.Framework.UI.View)View).IsInvertedCoordSystem, regionInView });
        }
    }
}
