/*
 * Replaces the wall-board section that holds the region with a material section that uses the
 * given material. The region must sit under a WallTileBoardRegion. DoCommand clones the old
 * section, builds the replacement with a matching height, swaps it in through BoardManager and
 * rebuilds the regions. It then selects the new section's first region and returns a
 * ChangeSectionUndoCommand with the clone and the new section.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal sealed class TextureRegionCommand2 : RegionCommand
    {
        public TextureRegionCommand2(Region region, RegionMaterial material) : base(CommandsStrings.TEXTURE_THE_REGION)
        {
            Region = region;
            Material = material;
        }

        private Region Region { get; set; }

        private RegionMaterial Material { get; }

        protected override Command DoCommand()
        {
            var board = Region.GetParentOfType<WallTileBoardRegion>();
            var oBoard = board.WallTileBoard;
            // The section is matched by region reference; when no section holds this exact region,
            // the command does nothing.
            var oSection = board.WallTileBoard.AllSections.FirstOrDefault(s => s.SectionRegions.Any(region => region == Region));
            if (oSection == null)
            {
                return DoNothing;
            }

            var oClone = oSection.Clone();
            var nSection = new MaterialSection(Material, 0);
            // A replaced fill section stays the fill section, with FillHeight and an absolute
            // height of 1. Any other section gets its current measured height fixed as Absolute.
            if (board.WallTileBoard.FillSection == oSection)
            {
                nSection.HeightType = WBSectionHeightType.FillHeight;
                nSection.AbsoluteHeight = 1;
            }
            else
            {
                nSection.HeightType = WBSectionHeightType.Absolute;
                nSection.AbsoluteHeight = oSection.GetHeight(double.MaxValue, board.WallTileBoard.Orientation);
            }

            BoardManager.ChangeSection(oBoard, oSection, nSection);
            board.CreateRegionsForced();
            // First assumes the rebuilt section has at least one region.
            new SelectRegionCommand(nSection.SectionRegions.First()).GetSelectCommand();

            ChangeManager.Invalidate(board.Surface, ChangeAspect.Roomregions);

            // Null is passed where TileRegionCommand2 passes relocated objects, since texturing
            // changes no tile thickness.
            return new ChangeSectionUndoCommand(this, board, oClone, nSection, null);
        }

        public override void SetRegion(Region region)
        {
            Region = region;
        }
    }
}
