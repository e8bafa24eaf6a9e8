/*
 * Adds a cosmetic tiling-board region to a surface, either a wall-board or a floor-board region
 * depending on the board's runtime type. The constructor only stores the surface, board and area.
 * DoCommand builds the region, puts it into the main region's cosmetic list, and invalidates the
 * surface's tiles. It then returns a RemoveCosmeticRegionCommand built from the new region and the
 * region that was current before the insertion.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Boards;
using DralaVan;
using Priteza.Framework;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    internal class CreateTilingBoardRegionCommand : RegionCommandBase3
    {
        public CreateTilingBoardRegionCommand(Surface surface, TilingBoard board, Area fullArea) : base(CommandsStrings.CREATE_TILING_BOARD_REGION)
        {
            Surface = surface;
            Board = board;
            FullArea = fullArea;
        }

        private Surface Surface { get; set; }

        private TilingBoard Board { get; set; }

        private Area FullArea { get; set; }

        protected override Priteza.Framework.Command.Command DoCommand()
        {
            // The current region is read before the insertion so the returned command receives the
            // region that was current beforehand.
            var oRegion = Get.CurRegion;
            var nRegion = CreateRegion();
            // Index 0 places the new region at the front of the cosmetic region list.
            Surface.MainRegion.CosmeticRegions.Insert(0, nRegion);
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Surface, Priteza.Framework.ModuleCommunications.ChangeAspect.Tiles);

            return new RemoveCosmeticRegionCommand(this, nRegion, oRegion, false);
        }

        /// <summary>
        /// Wall boards are tested before floor boards, and each region gets fresh joint settings
        /// from the joint selector; a board of any other type yields null.
        /// </summary>
        private FilledRegion CreateRegion()
        {
            var wallBoard = Board as WallTileBoard;
            if (wallBoard != null)
            {
                return new WallTileBoardRegion(Priteza.Framework.Get.JointSelector.CreateJointSettings())
                {
                    WallTileBoard = wallBoard,
                    FullArea = FullArea
                };
            }
            else
            {
                var floorBoard = Board as FloorTileBoard;
                if (floorBoard != null)
                {
                    return new FloorTileBoardRegion(Priteza.Framework.Get.JointSelector.CreateJointSettings())
                    {
                        FloorTileBoard = floorBoard,
                        FullArea = FullArea
                    };
                }
            }

            return null;
        }
    }
}
