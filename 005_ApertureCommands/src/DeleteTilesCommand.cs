/*
 * Strips the tiles from the section under the current region by replacing it with a plain material
 * section that keeps the section's height. The board is synchronized first, the old section is
 * cloned, the replacement is built and swapped in, and the regions are rebuilt. The first region
 * of the new section is selected, and a SwapSectionUndoCommand gets the new section and the clone.
 */
using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal sealed class DeleteTilesCommand : Command
    {
        public DeleteTilesCommand() : base(CommandsStrings.DELETE_TILES)
        {
        }

        protected override Command DoCommand()
        {
            var wallBoard = RegionCommands.CurrentRegion?.GetParentOfType<WallTileBoardRegion>();
            if (wallBoard == null)
            {
                return DoNothing;
            }

            // DoNothing is returned when the current region is not under a wall board or belongs
            // to no section.
            var oSection = wallBoard.WallTileBoard.GetSection(RegionCommands.CurrentRegion);
            if (oSection == null)
            {
                return DoNothing;
            }

            // Synchronizing before cloning means the clone, and later the restore, reflects the
            // synchronized section.
            wallBoard.EnsureBoardSynchronized();

            var oClone = oSection.Clone();
            var nSection = new MaterialSection(MaterialsHelper.GetDefaultWallSurfaceMaterial(), 0);
            var oHeightType = oSection.HeightType;
            var height = oSection.AbsoluteHeight;
            // Maximum and ToCeiling heights are measured once with GetHeight and stored as
            // Absolute, so the replacement keeps the height it showed at that moment.
            if (oHeightType == WBSectionHeightType.Maximum || oHeightType == WBSectionHeightType.ToCeiling)
            {
                height = oSection.GetHeight(9999999d, WallBoardOrientation.Left);
                oHeightType = WBSectionHeightType.Absolute;
            }
            nSection.SetHeight(oHeightType, height);
            
            wallBoard.WallTileBoard.ReplaceSection(oSection, nSection);

            wallBoard.CreateRegionsForced();

            // Only the first region is selected; when the new section has no regions, nothing is
            // selected.
            foreach (var region in nSection.SectionRegions)
            {
                new SelectRegionCommand(region).GetSelectCommand();
                break;
            }

            ChangeManager.Invalidate(wallBoard.Surface, ChangeAspect.Roomregions);

            return new SwapSectionUndoCommand(this, wallBoard, nSection, oClone);
        }

    }
}
