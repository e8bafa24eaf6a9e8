/*
 * Deletes one section of a wall tile board, or the whole board region when deleting the section
 * would leave too little. The constructor records a 3D search point and the surface's full area,
 * so DoCommand can look the region up again in the current room instead of relying only on the
 * stored reference. DoCommand finds the owning WallTileBoardRegion and the section and collection
 * holding the region. It then either deletes the board through DeleteRegionCommand2 inside a
 * CumulativeCommand, or removes just the section, rebuilds the regions and returns an
 * InsertSectionUndoCommand.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
    internal sealed class DeleteRegionCommand3 : Command
    {
        /// <summary>
        /// Passed on to DeleteRegionCommand2 only when the whole board region is deleted.
        /// </summary>
        private bool removeWhole;

        public DeleteRegionCommand3(Region region, bool removeTheWhole = false)
            : base(CommandsStrings.DELETE_REGION)
        {
            Region = region;
            removeWhole = removeTheWhole;

            // With a null region the search point stays NaN, so DoCommand uses the stored
            // reference, which is also null, and does nothing.
            if (region == null)
            {
                return;
            }

            var group = region?.Surface?.Construction?.Group;
            // Regions on a shower drain group get no search point, so DoCommand uses the stored
            // region directly.
            if (group == null || !(group is ShowerDrainGroup))
            {
                // FullArea is preferred unless it is null or reports a wrong state; the centre of
                // the first split piece's bounds becomes the search point, and an area that splits
                // into no pieces leaves both values NaN.
                var splittedArea = (region.FullArea != null && !region.FullArea.IsWrongState() ? region.FullArea : region.Area).GetSplitCopy();
                if (splittedArea.Length != 0)
                {
                    var point = splittedArea[0].GetBounds().Center;
                    RegionSearchPoint = region.Surface.TransformTo3D(point);
                    SurfaceAreaValue = region.Surface.MainRegion.FullArea.CalculateArea();
                }
            }
        }

        private Region Region { get; set; }

        /// <summary>
        /// Both values can only be set in the constructor; NaN means no lookup is done.
        /// </summary>
        private Point3D RegionSearchPoint { get; } = Point3D.NaN;

        private double SurfaceAreaValue { get; } = double.NaN;

        protected override Command DoCommand()
        {
            WallTileBoardRegion region = null;
            if (!RegionSearchPoint.IsNaN())
            {
                // The lookup can return null, which sends the command down the DoNothing path.
                Region = BoardsHelper.FindRegion(Get.CurRoom, RegionSearchPoint, SurfaceAreaValue);
                if (Region != null)
                {
                    region = Region.GetParentOfType<WallTileBoardRegion>();
                }
            }
            else if (Region != null)
            {
                region = Region.GetParentOfType<WallTileBoardRegion>();
            }
            if (Region != null && region == null)
            {
                // Falls back to the parent main region's inner current region when no
                // WallTileBoardRegion is among the region's parents.
                region = (Region.ParentRegion as MainRegion)?.InnerCurrentRegion as WallTileBoardRegion;
            }

            if (region == null)
            {
                return DoNothing;
            }

            WallTBoardSectionCollection collection = null;
            var ind = -1;
            bool invalid = false;
            var section = region.WallTileBoard.GetSection(Region);
            if (section == null)
            {
                invalid = true;
            }

            // A null section, or one found in neither Sections nor TopSections, marks the deletion
            // as invalid and leaves the collection null.
            if (!invalid && region.WallTileBoard.Sections.Contains(section))
            {
                collection = region.WallTileBoard.Sections;
            }
            else if (!invalid && region.WallTileBoard.TopSections.Contains(section))
            {
                collection = region.WallTileBoard.TopSections;
            }
            else
            {
                invalid = true;
            }

            // The whole board is removed when there are at most two sections in total, or when no
            // section in Sections or TopSections has any region. For example, a board with three
            // sections of which one has a region keeps the board and removes only the section.
            var @continue = region.WallTileBoard.AllSections.Count() <= 2;
            if (!@continue)
            {
                @continue = true;
                foreach (var sct in region.WallTileBoard.Sections)
                {
                    if (sct.SectionRegions.Count > 0)
                    {
                        @continue = false;
                    }
                }
                foreach (var sct in region.WallTileBoard.TopSections)
                {
                    if (sct.SectionRegions.Count > 0)
                    {
                        @continue = false;
                    }
                }
            }
            if (@continue)
            {
                var pRegion = region.ParentRegion;
                var command = new CumulativeCommand(Description);
                command.Insert(new DeleteRegionCommand2(region, false, removeWhole).Execute());
                // Selection moves to the first visible region under the deleted board's former
                // parent, if there is one.
                var firstToShow = pRegion.RegionsInHiererhy.OfType<VisibleRegion>().FirstOrDefault();
                if (firstToShow != null)
                {
                    command.Insert(new SelectRegionCommand(firstToShow).GetSelectCommand());
                }

                return command;
            }

            if (collection != null)
            {
                // The index is read before RemoveSection so the returned command knows where the
                // section stood; it stays -1 when no collection was found.
                ind = collection.IndexOf(section);
            }

            if (section != null)
            {
                // The removal uses new default joint settings and the default wall surface
                // material.
                region.WallTileBoard.RemoveSection(section, new JointSettings(), MaterialsHelper.GetDefaultWallSurfaceMaterial());
            }

            // Regions are rebuilt before selecting, so the selection sees the board without the
            // removed section.
            region.CreateRegionsForced();
            var selectCommand = new SelectRegionCommand(region.RegionsInHiererhy.OfType<VisibleRegion>().FirstOrDefault());
            selectCommand.GetSelectCommand();

            ChangeManager.Invalidate(region.Surface, ChangeAspect.Roomregions);

            return new InsertSectionUndoCommand(section, region, collection, ind, invalid, this);
        }
    }
}
