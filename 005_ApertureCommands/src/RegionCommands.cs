/*
 * Gives the UI one static entry point for region work on the current room: selecting, creating,
 * deleting, moving, centring and retexturing regions. Most methods only build a framework command
 * and invoke it. The delete and texture setters share one pattern: they act on the regions that
 * GetSelectedRegions reports, grouped into one CumulativeCommand, and fall back to CurrentRegion
 * alone when nothing is selected, doing nothing if that is null too. CurrentRegion and the
 * selection live in the shared Get state, which these methods read and change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Command;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.Materials;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Boards;
using DralaVan;
using Size = System.Drawing.Size;

namespace ApertureCommands
{
    /// <summary>
    /// Holds only static members; the private constructor keeps it from being instantiated.
    /// </summary>
    public class RegionCommands
    {
        private RegionCommands()
        {
        }

        /// <summary>
        /// Reads and writes Get.CurRegion directly, so a value set here is the one GetCurrentRegion
        /// and the fallbacks in the setters below read.
        /// </summary>
        public static Region CurrentRegion
        {
            get { return Get.CurRegion; }
            set { Get.CurRegion = value; }
        }

        /// <summary>
        /// Gets the texture region of the current region, or null if there is none.
        /// </summary>
        public static Region GetCurrentRegion()
        {
            return GetSelectableRegion(Get.CurRegion);
        }


        /// <summary>
        /// Gets the texture region of the given region, or null if there is none.
        /// </summary>
        internal static Region GetSelectableRegion(Region curRegion)
        {
            // Walks up through ParentRegion until it finds a region the user may select: a null or
            // MainRegion ends the walk with null, and a floor tile board region is never
            // selectable.
            if (curRegion == null || curRegion is MainRegion)
                return null;

            if (curRegion is FloorTileBoardRegion)
            {
                return null;
            }

            // A region with a FullArea is a candidate itself, unless its parent is a wall or floor
            // tile board; under a FreeBorderRegion the walk continues at the border, judged by the
            // same rules. A candidate whose Area computes to 0.4 is rejected, one of 1 or more is
            // returned.
            if (curRegion.FullArea != null)
            {
                if (curRegion.ParentRegion is WallTileBoardRegion)
                    return null;

                if ((curRegion.ParentRegion is FloorTileBoardRegion))
                {
                    return null;
                }

                if (curRegion.ParentRegion is FreeBorderRegion)
                {
                    return GetSelectableRegion(curRegion.ParentRegion);
                }

                //we could have selected the border so let by this only if the area is not 0
                return (curRegion.Area.CalculateArea() < 1) ? null : curRegion;
            }

            // Without a FullArea the region is skipped and its parent is tested instead; the
            // recursion ends at a null parent or at the MainRegion.
            return GetSelectableRegion(curRegion.ParentRegion);
        }

        /// <summary>
        /// Deselects all selected regions and performs the selection on the given region
        /// </summary>
        /// <param name="region"></param>
        public static void SelectSingleRegion(Region region)
        {
            new SelectRegionCommand(region).Invoke(true);
        }

        /// <summary>
        /// Clears the selection on every surface of the current room first, so only the listed
        /// regions end up selected; CurrentRegion is set to each in turn, leaving it at the last
        /// one, and an empty list just deselects everything.
        /// </summary>
        public static void SelectRegions(List<VisibleRegion> listOfRegions)
        {
            foreach (Surface surface in Get.CurRoom.AllSurfaces)
            {
                surface.MainRegion.ClearSelection();
            }

            foreach (VisibleRegion region in listOfRegions)
            {
                region.Selected = true;
                CurrentRegion = region;
                
                ChangeManager.Invalidate(region, ChangeAspect.Selection);
            }

        }

        /// <summary>
        /// Deselects all selected regions and performs the selection on the given region
        /// </summary>
        /// <param name="region"></param>
        public static void SelectRegionOrBorders(Region region, bool create)
        {
            new SelectRegionCommand(region, create).Invoke(true);
        }

        /// <summary>
        /// Deselects all selected regions and performs a GIS-like selection on the given point
        /// </summary>
        public static void SelectRegionAtPoint(Point2D point, ViewModes mode, double distance)
        {
            SelectRegionAtPointWithBorders(point, mode, distance, false);
        }

        /// <summary>
        /// Deselects all selected regions and performs a GIS-like selection on the given point
        /// </summary>
        public static void SelectRegionAtPointWithBorders(Point2D point, ViewModes mode, double distance, bool canSelectBorders)
        {
            new SelectRegionCommand(mode, point, distance) { CanSelectBorders = canSelectBorders }.Invoke(true);
        }

        public static void SelectTiledRegionOfBorder(FreeBorderRegion region)
        {
            // Picks the first tiled region among the border's cosmetic regions; a border without
            // one leaves the selection unchanged.
            var textureRegion = region.CosmeticRegions.FirstOrDefault(reg => reg is TiledRegion) as TiledRegion;
            if (textureRegion != null)
            {
                SelectSingleRegion(textureRegion);
            }
        }

        public static void CreateRegionFromArea(Area area, ViewModes viewMode, double distance, RegionTypes regionType)
        {
            new SplitEdgesCommand(area, viewMode, distance, regionType).Invoke(true);
        }

        public static void CreateLightRegions(LightConstruction lightConstruction, ViewModes mode, double distance, RegionTypes regionType, List<Shape> polygonRegionPoints)
        {
            new ShapedRegionCommand(lightConstruction, mode, distance, regionType, polygonRegionPoints).Invoke(true);
        }


        public static void SetRegionElevation(Region regionToCopy, ViewModes viewMode, double distance)
        {
            new PlaceRegionCommand(regionToCopy, viewMode, distance).Invoke(true);
        }

        public static void CreateRegionOnSurface(Area geom2DArea, Surface surface, ViewModes viewMode)
        {
            new CreateRegionCommand(geom2DArea, surface, viewMode).Invoke(true);
        }

        public static void DeleteSelectedRegions()
        {
            // Selection wins over the current region: only when nothing is selected does the
            // method delete CurrentRegion by itself.
            List<Region> selectedRegions = GetSelectedRegions();
            if (selectedRegions.Count == 0)
            {
                if (CurrentRegion == null)
                    return;

                bool mustRefreshSizeText = false;
                // The fill region of the current region's surface decides whether the size text
                // must be refreshed; the flag stays false when the surface or its main region is
                // missing.
                Region textureOfCurRegion = (CurrentRegion.Surface != null && CurrentRegion.Surface.MainRegion != null) ? CurrentRegion.Surface.MainRegion.FillRegion : null;
                if (textureOfCurRegion != null)
                {
                    // A refresh is needed when that fill region is textured, is the current region
                    // itself, or is a wall tile board that is the current region's parent.
                    if (textureOfCurRegion is TexturedRegion)
                        mustRefreshSizeText = true;
                    else if (textureOfCurRegion == CurrentRegion)
                        mustRefreshSizeText = true;
                    else
                    {
                        WallTileBoardRegion wtbRegion = textureOfCurRegion as WallTileBoardRegion;
                        //if the curRegion is wall borad region, we would send text region
                        if (wtbRegion != null && wtbRegion == CurrentRegion.ParentRegion)
                            mustRefreshSizeText = true;
                    }
                }

                new DeleteRegionCommand2(CurrentRegion, false, mustRefreshSizeText).Invoke(true);
            }
            else
            {
                // Each selected region gets its own delete command, all without the size text
                // refresh, and they are invoked together as one cumulative command.
                CumulativeCommand delete_region = new CumulativeCommand(CommandsStrings.DELETE_REGION);

                foreach (Region selectedRegion in selectedRegions)
                {
                    delete_region.Add(new DeleteRegionCommand2(selectedRegion, false, false));
                }

                delete_region.Invoke(true);
            }
        }

        public static void SetRegionType(VisibleRegion region, TechnicalRegionTypes type)
        {
            if (region == null)
                return;

            // A region that is already technical only has its type changed; any other visible
            // region is converted to a technical one of the given type.
            if (region is TechnicalRegion)
                new ChangeTechnicalTypeCommand((TechnicalRegion)region, type).Invoke(true);
            else
                new ConvertToTechnicalCommand(region, type).Invoke(true);
        }

        public static void DeleteAllSurfaceRegions(bool floor, bool ceil, bool wall, bool border)
        {
            new RoomSurfaceCommand(CommandsStrings.DELETE_ALL_SURFACE_REGIONS, floor, ceil, wall, border).Invoke(true);
        }

        public static void MoveRegionToTop()
        {
            new MoveRegionToTopCommand(CommandsStrings.MOVE_REGION_TO_TOP).Invoke(true);
        }

        public static void SendRegionToBack()
        {
            new ReorderRegionCommand(CommandsStrings.SEND_REGION_TO_BACK).Invoke(true);
        }

        public static void ToggleSurfaceJoin(Surface surface, bool select = false)
        {
            // The command title follows the flag: CAN_JOIN_OTHER_SURFACE when select is true,
            // UNJOIN_SURFACE otherwise.
            var title = select == true ? CommandsStrings.CAN_JOIN_OTHER_SURFACE : CommandsStrings.UNJOIN_SURFACE;
            new SetSurfaceJoinCommand(title, surface, select).Invoke(true);
        }

        public static void DeleteBorder()
        {
            new DeleteBorderCommand(CommandsStrings.DELETE_BORDER, true).Invoke(true);
        }

        public static Priteza.Framework.Command.Command CreateDeleteBorderCommand()
        {
            // Unlike DeleteBorder, this does not invoke the command but returns what Perform gives
            // back to the caller.
            return new DeleteBorderCommand(CommandsStrings.DELETE_BORDER, true).Perform();
        }

        public static void SelectRegionsInView(ViewModes viewMode)
        {
            new SelectPreviousRegionCommand("!", viewMode).Invoke(true);

        }

        public static void DeselectRegionsInView(ViewModes viewMode)
        {
            new SelectNextRegionCommand("!", viewMode).Invoke(true);
        }

        public static void SetRegionXDistance(double value)
        {
            new HorizontalShiftCommand(CommandsStrings.SET_REGION_XDISTANCE, value).Invoke(true);
        }

        public static void SetRegionYDistance(double value)
        {
            new VerticalShiftCommand(CommandsStrings.SET_REGION_YDISTANCE, value).Invoke(true);
        }

        public static void SetRegionWidth(double value)
        {
            new HorizontalStretchCommand(CommandsStrings.SET_REGION_WIDTH, value).Invoke(true);
        }

        public static void SetRegionHeight(double value)
        {
            new VerticalStretchCommand(CommandsStrings.SET_REGION_HEIGHT, value).Invoke(true);
        }

        public static void MoveRegion(Region region, Vector2D moveVector)
        {
            // The single region is wrapped in a list because the move command takes a list of
            // regions.
            new MoveRegionsCommand(CommandsStrings.MOVE_REGIONS, new List<Region>() { region }, moveVector).Invoke(true);
        }

        public static void SetTextureAngle(double value)
        {
            // One rotation per selected region grouped in a cumulative command; with no selection
            // a single rotation of CurrentRegion; with neither, nothing happens.
            List<Region> selectedRegions = GetSelectedRegions();
            if (selectedRegions.Count == 0)
            {
                if (CurrentRegion == null)
                    return;

                new TextureRotationCommand(CommandsStrings.SET_TEXTURE_ANGLE, CurrentRegion, value).Invoke(true);
            }
            else
            {
                CumulativeCommand set_region_angle = new CumulativeCommand(CommandsStrings.SET_TEXTURE_ANGLE);

                foreach (Region selectedRegion in selectedRegions)
                {
                    set_region_angle.Add(new TextureRotationCommand(CommandsStrings.SET_TEXTURE_ANGLE, selectedRegion, value));
                }

                set_region_angle.Invoke(true);
            }
        }

        public static void SetTextureHeight(double value)
        {
            // Same selection-or-current rule as SetTextureAngle, with the texture height command.
            List<Region> selectedRegions = GetSelectedRegions();
            if (selectedRegions.Count == 0)
            {
                if (CurrentRegion == null)
                    return;

                new TextureHeightCommand(CommandsStrings.SET_TEXTURE_HEIGHT, CurrentRegion, value).Invoke(true);

            }
            else
            {
                CumulativeCommand set_region_texture_height = new CumulativeCommand(CommandsStrings.SET_TEXTURE_HEIGHT);

                foreach (Region selectedRegion in selectedRegions)
                {
                    set_region_texture_height.Add(new TextureHeightCommand(CommandsStrings.SET_TEXTURE_HEIGHT, selectedRegion, value));
                }

                set_region_texture_height.Invoke(true);
            }
        }

        public static void SetTextureWidth(double value)
        {
            // Same selection-or-current rule as SetTextureAngle, with the texture width command.
            List<Region> selectedRegions = GetSelectedRegions();
            if (selectedRegions.Count == 0)
            {
                if (CurrentRegion == null)
                    return;

                new TextureWidthCommand(CommandsStrings.SET_TEXTURE_WIDTH, CurrentRegion, value).Invoke(true);
            }
            else
            {
                CumulativeCommand set_region_texture_width = new CumulativeCommand(CommandsStrings.SET_TEXTURE_WIDTH);

                foreach (Region selectedRegion in selectedRegions)
                {
                    set_region_texture_width.Add(new TextureWidthCommand(CommandsStrings.SET_TEXTURE_WIDTH, selectedRegion, value));
                }

                set_region_texture_width.Invoke(true);
            }
        }

        public static void SetTextureOffsetX(double value)
        {
            // Same selection-or-current rule as SetTextureAngle, with the horizontal texture
            // offset command.
            List<Region> selectedRegions = GetSelectedRegions();
            if (selectedRegions.Count == 0)
            {
                if (CurrentRegion == null)
                    return;

                new TextureOffsetXCommand(CommandsStrings.SET_TEXTURE_OFFSET_X, CurrentRegion, value).Invoke(true);
            }
            else
            {
                CumulativeCommand set_region_offset_x = new CumulativeCommand(CommandsStrings.SET_TEXTURE_OFFSET_X);

                foreach (Region selectedRegion in selectedRegions)
                {
                    set_region_offset_x.Add(new TextureOffsetXCommand(CommandsStrings.SET_TEXTURE_OFFSET_X, selectedRegion, value));
                }

                set_region_offset_x.Invoke(true);
            }
        }

        public static void SetTextureOffsetY(double value)
        {
            // Same selection-or-current rule as SetTextureAngle, with the vertical texture offset
            // command.
            List<Region> selectedRegions = GetSelectedRegions();
            if (selectedRegions.Count == 0)
            {
                if (CurrentRegion == null)
                    return;

                new TextureOffsetYCommand(CommandsStrings.SET_TEXTURE_OFFSET_Y, CurrentRegion, value).Invoke(true);
            }
            else
            {
                CumulativeCommand set_region_offset_y = new CumulativeCommand(CommandsStrings.SET_TEXTURE_OFFSET_Y);

                foreach (Region selectedRegion in selectedRegions)
                {
                    set_region_offset_y.Add(new TextureOffsetYCommand(CommandsStrings.SET_TEXTURE_OFFSET_Y, selectedRegion, value));
                }

                set_region_offset_y.Invoke(true);
            }
        }

        public static void SetTextureReflectivity(double reflectivity)
        {
            List<Region> selectedRegions = GetSelectedRegions();
            // One cumulative command collects the reflectivity change and any mirror material
            // command for each region, so in both branches they are invoked together; when nothing
            // is selected and CurrentRegion is null it is built but never invoked.
            CumulativeCommand set_region_offset_y = new CumulativeCommand(CommandsStrings.SET_TEXTURE_REFLECTIVITY);
            if (selectedRegions.Count == 0)
            {
                if (CurrentRegion == null)
                    return;

                set_region_offset_y.Add(new ReflectivityCommand(CommandsStrings.SET_TEXTURE_REFLECTIVITY, CurrentRegion, reflectivity));
                createMirrorCommandIfNecessary(reflectivity, CurrentRegion, set_region_offset_y);
                set_region_offset_y.Invoke(true);
            }
            else
            {
                foreach (Region selectedRegion in selectedRegions)
                {
                    // Null entries in the selection are skipped.
                    if (selectedRegion == null)
                        continue;

                    set_region_offset_y.Add(new ReflectivityCommand(CommandsStrings.SET_TEXTURE_REFLECTIVITY, selectedRegion, reflectivity));
                    createMirrorCommandIfNecessary(reflectivity, selectedRegion, set_region_offset_y);
                }
                set_region_offset_y.Invoke(true);
            }
        }

        private static void createMirrorCommandIfNecessary(double reflectivity, Region selectedRegion, CumulativeCommand set_region_offset_y)
        {
            // Appends a material command only for a TexturedRegion whose material name matches,
            // ordinally and case-sensitively, the name of the default mural surface material; any
            // other region adds nothing.
            var textureRegion = selectedRegion as TexturedRegion;

            if (textureRegion == null)
                return;

            var defaultWallMaterial = MaterialsHelper.GetDefaultMuralSurfaceMaterial();

            if (textureRegion.Material.Name.Equals(defaultWallMaterial.Name, StringComparison.Ordinal))
            {
                set_region_offset_y.Add(new ApplyMaterialCommand(CommandsStrings.CREATE_MIRROR_FROM_TEXTURED_REGION, textureRegion, "MIRROR", 1f, 1f, 0f, 1f));
            }
        }

        public static void CreateSingleTile(Point2D cPoint, double angle, bool tileInvert, int xCounts, int yCounts, double scalefix, Size tileSize)
        {
            // The tile comes from the tile selector and the view mode from the UI manager at call
            // time, not from parameters.
            new CreateTiledRegionCommand(CommandsStrings.CREATE_SINGLE_TILE, Get.TileSelector.CurrentTile, tileInvert, xCounts, yCounts, cPoint, angle, Get.UIManager.ViewMode, scalefix, tileSize).Invoke(true);
        }

        public static void CreateSingleTileOnRegion(Point2D cPoint, Region region, double angle, bool tileInvert, int xCounts, int yCounts, Size tileSize)
        {
            new CreateTiledRegionCommand(CommandsStrings.CREATE_SINGLE_TILE, Get.TileSelector.CurrentTile, cPoint, region, angle, tileInvert, xCounts, yCounts, tileSize).Invoke(true);
        }

        public static void EditRegion(Region editRegion, Area editedArea, double editedAngle, Vector2D editedFi, LightConstruction lightConstruction)
        {
            new TransformRegionCommand(CommandsStrings.EDIT_REGION, editRegion, editedArea, editedAngle, editedFi, lightConstruction).Invoke(true);
        }

        public static Priteza.Framework.Command.Command GetRoomDeleteCommand(Room room)
        {
            // Builds a command with all four surface flags set, as DeleteAllSurfaceRegions does
            // with every flag true, but returns it for the given room instead of invoking it.
            return new RoomSurfaceCommand("!", true, true, true, true).CommandForRoom(room);
        }

        /// <summary>
        /// Set Region's corresponding edit to other edge
        /// </summary>
        public static void CenterRegionHorizontally(Region region)
        {
            // Returns without moving when the region is a FilledRegion or when GetCurrentRegion
            // finds no selectable current region; the second check is on the current region, not
            // on the argument.
            if ((region is FilledRegion) || (GetCurrentRegion() == null))
                return;

            // Bounds come from FullArea when present, else from Area; the probe point is the
            // middle of the bottom edge, at the bounds' centre X and minimum Y.
            Rectangle2D bounds = region.FullArea == null ? region.Area.GetBounds() : region.FullArea.GetBounds();
            Point2D leftPoint = new Point2D(bounds.CenterX, bounds.MinY);

            // The surface's main area minus every connection's area is the space the region is
            // centred in; the subtraction is done on a clone rather than on the main region's Area
            // itself, and connections without an area are skipped.
            Area roomarea = region.Surface.MainRegion.Area.Clone();

            foreach (Region connection in region.Surface.MainRegion.Connections)
            {
                if (connection.Area != null)
                {
                    roomarea.Subtract(connection.Area);
                }
            }
            // The first argument is twice the larger side of the remaining area's bounds plus
            // 5000, so a 3000 by 2000 area passes 11000; the region's height and true are passed
            // for the horizontal case.
            Point2D centerPoint = Priteza.Framework.ObjectShells.FaceShell.GetCenterRegionPoint(
            Math.Max(roomarea.GetBounds().Width, roomarea.GetBounds().Height) * 2 + 5000,
            roomarea, bounds.Height, leftPoint, true);

            // Only X changes: the move is the found centre X minus the bounds' centre X, so a
            // bounds centre of 1200 and a found X of 1500 give a move of (300, 0).
            new MoveRegionsCommand(CommandsStrings.SET_REGION_XDISTANCE, new List<Region>() { region }, new Vector2D(centerPoint.X - bounds.CenterX, 0)).Invoke(true);
        }

        /// <summary>
        /// Set Region's corresponding edit to other edge
        /// </summary>
        public static void CenterRegionVertically(Region region)
        {
            if ((region is FilledRegion) || (GetCurrentRegion() == null))
                return;

            // Mirror of the horizontal case: the probe point is the middle of the left edge, the
            // region's width and false are passed, and only Y is moved, by the found centre Y
            // minus the bounds' centre Y.
            Rectangle2D bounds = region.FullArea == null ? region.Area.GetBounds() : region.FullArea.GetBounds();
            Point2D topmostpoint = new Point2D(bounds.MinX, bounds.CenterY);
            // Here the main region's area is used as it is, with no connections subtracted.
            Area roomarea = region.Surface.MainRegion.Area;

            Point2D centerPoint = Priteza.Framework.ObjectShells.FaceShell.GetCenterRegionPoint(
            Math.Max(roomarea.GetBounds().Width, roomarea.GetBounds().Height) * 2 + 5000,
            region.Surface.MainRegion.Area, bounds.Width, topmostpoint, false);

            new MoveRegionsCommand(CommandsStrings.SET_REGION_YDISTANCE, new List<Region>() { region }, new Vector2D(0, centerPoint.Y - bounds.CenterY)).Invoke(true);
        }
        /// <summary> Move region to right or left online.
        /// </summary>
        /// <param name="regions">Moved regions</param>
        public static void MoveRegionsForward(List<Region> regions)
        {
            // MoveRegionsForward passes true and MoveRegionsBackward false; the centring command
            // decides what the flag does.
            new CenterRegionsCommand(CommandsStrings.MOVE_REGIONS,regions, true).Invoke(true);
        }
        /// <summary> Move region to right or left online.
        /// </summary>
        /// <param name="regions">Moved regions</param>
        public static void MoveRegionsBackward(List<Region> regions)
        {
            new CenterRegionsCommand(CommandsStrings.MOVE_REGIONS, regions, false).Invoke(true);
        }


        public static List<VisibleRegion> GetVisibleRegions()
        {
            // Despite the name, returns the selected regions: in Roof view it gathers them from
            // every surface of the current room, an empty list if there is no room, and in other
            // views from the regions seen in the current view mode at the UI's distance between
            // planes.
            if (Get.UIManager.ViewMode == ViewModes.Roof)
            {
                List<VisibleRegion> selectedRegions = new List<VisibleRegion>();
                if (Get.CurRoom != null)
                {
                    foreach (Surface surface in Get.CurRoom.AllSurfaces)
                    {
                        selectedRegions.AddRange(surface.MainRegion.GetSelectedRegions());
                    }
                }

                return selectedRegions;
            }
            else
            {
                List<RegionInView> regionsInView = RegionHelpers.GetRegionsInView(Get.UIManager.ViewMode, Get.UIManager.DistanceBetweenPlanes);
                var selectedRegions = new List<VisibleRegion>();
                foreach (RegionInView rInView in regionsInView)
                {
                    selectedRegions.AddRange(rInView.GetSelectedRegions());
                }

                return selectedRegions;
            }
        }

        public static List<Region> GetSelectedRegions()
        {
            // Copies into a new List<Region> because a List<VisibleRegion> cannot be passed as a
            // List<Region>; callers get a fresh list they may change without touching the
            // selection.
            List<Region> temp = new List<Region>();

            temp.AddRange(GetVisibleRegions());

            return temp;
        }

        public static void AssignWallTileBoard(WallTileBoardRegion region, WallTileBoard newWallBoard)
        {
            new EditWallboardCommand(region, newWallBoard).Invoke(true);
        }
    }
}
