/*
 * Applies a tiling schema and starting point to the wall-board section under a region. The
 * region's centre is captured before the board regions may be rebuilt, so FindSection can still
 * locate the section when the stored region is no longer part of any section. An existing tiling
 * section is changed in place, while a material section is replaced by a new ceramic tiling
 * section. After rebuilding and selecting, objects on the surface are relocated for the tile
 * thickness change when the board is in the current room. Their connections go to the
 * ChangeSectionUndoCommand with the clone.
 */
using System;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Point = Priteza.Datamodel.Regions.TiledRegion.StartingPointPosition;

namespace ApertureCommands
{
    internal sealed class TileRegionCommand2 : RegionCommand
    {
        /// <summary>
        /// Uses BottomLeft as the starting point position.
        /// </summary>
        public TileRegionCommand2(Region region, TilingSchema tilingSchema, Point2D startingPoint, JointSettings settings = null)
            : this(region, tilingSchema, startingPoint, Point.BottomLeft, settings)
        {
        }

        public TileRegionCommand2(Region region, TilingSchema tilingSchema, Point2D startingPoint, Point startingPointPosition, JointSettings settings = null)
            : base(CommandsStrings.TILE_THE_REGION)
        {
            Region = region;
            TilingSchema = tilingSchema;
            StartingPoint = startingPoint;
            StartingPointPosition = startingPointPosition;
            JointSettings = settings;
        }

        private Region Region { get; set; }

        private TilingSchema TilingSchema { get; }

        private Point2D StartingPoint { get; }

        private Point StartingPointPosition { get; }

        private JointSettings JointSettings { get; }

        protected override Command DoCommand()
        {
            var board = Region.GetParentOfType<WallTileBoardRegion>();
            // Read before RecreateRegionsIfNecessary, because rebuilding can replace the region
            // objects.
            var center = Region.Area.GetBounds().Center;

            board.RecreateRegionsIfNecessary();
            board.EnsureBoardSynchronized();

            var oBoard = board.WallTileBoard;
            var oSection = FindSection(board, center);
            if (oSection == null)
            {
                return DoNothing;
            }

            // Cloned before any change, because a tiling section is changed in place below.
            var oClone = oSection.Clone();
            TilingSection nSection = null;
            var oTilingSection = oSection as TilingSection;
            if (oTilingSection != null)
            {
                // Except for FillHeight, the current measured height is fixed as Absolute before
                // the schema changes.
                if (oSection.HeightType != WBSectionHeightType.FillHeight)
                {
                    var h = oTilingSection.GetHeight(double.MaxValue, oBoard.Orientation);
                    oTilingSection.HeightType = WBSectionHeightType.Absolute;
                    oTilingSection.AbsoluteHeight = h;
                }

                oTilingSection.TilingSchema = TilingSchema;
                oTilingSection.CustomStartingPoint = StartingPoint;

                // Joint settings and a non-BottomLeft position are applied only when supplied, so
                // the section keeps its existing values otherwise.
                if (JointSettings != null)
                {
                    oTilingSection.SetJointSettings(JointSettings);
                }

                if (StartingPointPosition != Point.BottomLeft)
                {
                    oTilingSection.SetStartingPointPosition(StartingPointPosition);
                }

                nSection = oTilingSection;
            }
            else
            {
                var oMaterialSection = oSection as MaterialSection;
                if (oMaterialSection != null)
                {
                    // The new section takes joint settings from the joint selector, copies height
                    // type and value from the material section, and is swapped in through
                    // BoardManager.
                    var nTiling = new TilingSection(Get.JointSelector.CreateJointSettings(), TilingSchema, WBSectionType.Ceramic);
                    nTiling.AbsoluteHeight = oSection.AbsoluteHeight;
                    nTiling.HeightType = oSection.HeightType;
                    nTiling.CustomStartingPoint = StartingPoint;
                    nSection = nTiling;

                    if (StartingPointPosition != Point.BottomLeft)
                    {
                        nSection.SetStartingPointPosition(StartingPointPosition);
                    }

                    BoardManager.ChangeSection(oBoard, oMaterialSection, nSection);
                }
            }

            // Sections that are neither tiling nor material sections leave nSection null and end
            // here.
            if (nSection == null)
            {
                return DoNothing;
            }

            board.CreateRegionsForced();
            new SelectRegionCommand(nSection.SectionRegions.First()).GetSelectCommand();

            var fanningConns = new System.Collections.Generic.List<System.Tuple<RoomObject, Point3D>>();

            if (board?.Surface?.Room != null && board.Surface.Room == Get.CurRoom)
            {
                var oldTiling = oClone as TilingSection;
                // A missing main tile counts as thickness 0, so tiling a former material section
                // passes old 0 and the new tile's thickness.
                var oldThickness = oldTiling?.TilingSchema?.MainTile == null ? 0f : oldTiling.TilingSchema.MainTile.Thickness;
                var newThickness = TilingSchema?.MainTile == null ? 0f : TilingSchema.MainTile.Thickness;
                // Area is preferred over FullArea; relocation is skipped when both are null or the
                // chosen area is empty.
                var area = Region.Area ?? Region.FullArea;

                if (area != null && !area.IsEmpty())
                {
                    fanningConns = TileRegionCommand.RelocateObjectsOnSurface(board.Surface, Region.Area ?? Region.FullArea, newThickness, oldThickness);
                }
            }

            ChangeManager.Invalidate(board.Surface, ChangeAspect.Roomregions);

            return new ChangeSectionUndoCommand(this, board, oClone, nSection, fanningConns);
        }

        public override void SetRegion(Region region)
        {
            Region = region;
        }

        /// <summary>
        /// Prefers the section holding the stored region by reference, then the first section with
        /// a region whose bounds contain the point; returns null when neither matches.
        /// </summary>
        private WallTileBoardSection FindSection(WallTileBoardRegion boardRegion, Point2D point)
        {
            var dClosestSection = boardRegion.WallTileBoard.AllSections
                .FirstOrDefault(section => section.SectionRegions.Any(region => region == Region)) ??
                boardRegion.WallTileBoard.AllSections.FirstOrDefault(
                    section => section.SectionRegions.Any(region => region.Area.GetBounds().Contains(point)));

            return dClosestSection;
        }
    }
}
