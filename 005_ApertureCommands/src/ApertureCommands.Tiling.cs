using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
namespace ApertureCommands
{
    /// <summary>
    /// Room command that lays a wall tile board and a floor tile board over a room's surfaces in
    /// two passes. The first pass lays the wall board on wall-like surfaces and keeps the first
    /// plain wall surface. If such a wall was found, a second pass tiles ceiling, door, window and
    /// shower-drain surfaces, either with the floor board or by copying whatever region of that
    /// wall lies at the same height. Shower-drain mounting heights are then updated and all tilings
    /// are aligned.
    /// </summary>
    public class TileSurfacesCommand : RoomBoardCommand
    {
        /// <summary>
        /// True only when the surface-list constructor is used. Together with floorBoardOnly, it
        /// decides whether the floor board is laid on mural tops and on floor-level windows and
        /// doors.
        /// </summary>
        private readonly bool hasExplicitSurfaces;

        /// <summary>
        /// When true, the wall board is never laid and the region-copy step of the second pass is
        /// skipped, so only floor-board placements remain.
        /// </summary>
        private readonly bool floorBoardOnly;
        /// <summary>
        /// The ceiling-height check in TileWithBoards uses the literal 340, which has the same
        /// value as this constant.
        /// </summary>
        public const int MaxTopMuralHeight = 340;

        /// <summary>
        /// Null unless the surface-list constructor ran; TileWithBoards then falls back to
        /// room.AllSurfaces.
        /// </summary>
        private List<Priteza.Datamodel.Architect.Surface> SurfacesToTile { get; }

        /// <summary>
        /// Left null by the floor-only constructor, which also sets floorBoardOnly, so the wall
        /// board is never read in that case.
        /// </summary>
        private WallTileBoard WallBoard { get; }

        private FloorTileBoard FloorBoard { get; }

        /// <summary>
        /// Chains to the three-argument constructor with floorOnly false, then limits the work to
        /// the given surfaces. The explicit flag lets floor-board placements happen even though the
        /// wall board is also laid.
        /// </summary>
        public TileSurfacesCommand(WallTileBoard wallBoard, FloorTileBoard floorBoard,
            List<Priteza.Datamodel.Architect.Surface> surfaces) : this(wallBoard, floorBoard, false)
        {
            this.SurfacesToTile = surfaces;
            this.hasExplicitSurfaces = true;
        }

        /// <summary>
        /// Floor-only variant: WallBoard stays null and floorBoardOnly is set, so only the floor
        /// board is placed.
        /// </summary>
        public TileSurfacesCommand(FloorTileBoard floorBoard) : base(DralaVan.CommandsStrings
            .TILE_ALL_SURFACES_WITH_THE_BOARD)
        {
            this.FloorBoard = floorBoard;
            this.floorBoardOnly = true;
        }

        public TileSurfacesCommand(WallTileBoard wallBoard, FloorTileBoard floorBoard, bool floorOnly) : base(DralaVan.CommandsStrings
            .TILE_ALL_SURFACES_WITH_THE_BOARD)
        {
            this.WallBoard = wallBoard;
            this.FloorBoard = floorBoard;
            this.floorBoardOnly = floorOnly;
        }

        /// <summary>
        /// Tiles the given room with the boards passed at construction. The caller may pass a room
        /// other than the current one; the shower-drain step then does not run.
        /// </summary>
        public override Command BuildRoomCommand(Room room)
        {
            return this.TileWithBoards(this.WallBoard, this.FloorBoard, room);
        }

        /// <summary>
        /// Decides, for both passes, whether a surface is left untouched. For murals: vertically
        /// rounded ones are excluded, as are shower-drain walls of a drain group. Murals marked
        /// ForbidAutoTiling are excluded unless the user setting allows custom murals. Roof bevels
        /// and dormers depend on a separate user setting. Half-aperture faces are excluded for
        /// plinths, for apertures in a roof bevel or rounded mural, and for curbs in a room floor.
        /// Everything else is included.
        /// </summary>
        private static bool IsExcluded(Priteza.Datamodel.Architect.Surface surface)
        {
            Mural mural = surface.Face.Construction as Mural;
            if (mural != null)
            {
                if (mural is VerticalRoundedMural)
                {
                    return true;
                }
                // A shower-drain wall is skipped only when its mural also belongs to a
                // ShowerDrainGroup; the same surface type on another mural is kept.
                if (surface.Type == SurfaceType.SHOWER_DRAIN_WALL && mural.Group is ShowerDrainGroup)
                {
                    return true;
                }
                // For a mural marked ForbidAutoTiling, the user setting decides: true in
                // TileCustomMuralsWithBoard means the mural is tiled, so the method returns false.
                if (mural.ForbidAutoTiling)
                {
                    return !Get.PritezaSettings.CurrentUserSettings.TileCustomMuralsWithBoard;
                }
                return false;
            }
            // Constructions that are neither a roof bevel nor a dormer are checked as apertures
            // here; the two roof kinds fall through to the roof-dormer setting below.
            if (!(surface.Face.Construction is RoofBevel) && !(surface.Face.Construction is Priteza.Datamodel.Architect.RoofDormers.RoofDormer))
            {
                HalfAperture halfAperture = surface.Face.Construction as HalfAperture;
                if (halfAperture != null)
                {
                    Aperture aperture = halfAperture.Aperture;
                    if (aperture.Type == ApertureTypes.PLINTH)
                    {
                        return true;
                    }
                    if (aperture.Parent is RoofBevel || aperture.Parent is VerticalRoundedMural)
                    {
                        return true;
                    }
                    // A curb is excluded only when its aperture sits in the room floor; curbs in
                    // other parents are still tiled.
                    if (aperture.Type == ApertureTypes.CURB && (aperture.Parent is RoomFloor))
                    {
                        return true;
                    }
                }
                return false;
            }
            return !Get.PritezaSettings.CurrentUserSettings.TileRoofDormersWithBoard;
        }

        /// <summary>
        /// Returns one UndoCumulativeCommand that gathers every sub-command's undo. The first loop
        /// must finish first, because it finds the wall surface that the second loop projects onto
        /// and reads regions from. Floor-board placement in the second loop needs a non-null
        /// floorBoard and either floorBoardOnly or an explicit surface list. With the plain (wall,
        /// floor, false) constructor, mural tops and floor-level openings are therefore skipped
        /// rather than floor-boarded.
        /// </summary>
        private Command TileWithBoards(WallTileBoard wallBoard, FloorTileBoard floorBoard,
            Room room)
        {
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            // Despite its name, this is set to the first surface of type Wall met in the first
            // loop. It stays null when the room has no non-excluded wall, and in that case the
            // whole second pass is skipped.
            Priteza.Datamodel.Architect.Surface firstHorizontalSurface = null;
            List<Priteza.Datamodel.Architect.Surface> surfaces = this.SurfacesToTile ?? room.AllSurfaces;
            foreach (Priteza.Datamodel.Architect.Surface surface in surfaces)
            {
                if (TileSurfacesCommand.IsExcluded(surface))
                {
                    continue;
                }

                // Door and window surfaces whose aperture does not create sides are skipped.
                // HasApertureSides returns true for non-aperture constructions, so only real
                // apertures can be dropped here.
                if ((surface.Type == SurfaceType.DOOR || surface.Type == SurfaceType.WINDOW)
                    && !this.HasApertureSides(surface))
                {
                    continue;
                }

                // Doors and plinth openings never get the wall board. Wall surfaces are tiled
                // inside the switch. Windows, shower-drain walls, bevel walls and sloped walls
                // break out to the shared wall-board call below. Every other type is left to the
                // second pass.
                switch (surface.Type)
                {
                    case SurfaceType.DOOR:
                        continue;
                    case SurfaceType.PLINTH_OPENING:
                        continue;
                    case SurfaceType.Wall:
                        // The wall is recorded before the floorBoardOnly check, so a floor-only
                        // run still gets a reference wall for the second pass.
                        if (firstHorizontalSurface == null)
                        {
                            firstHorizontalSurface = surface;
                        }

                        if (this.floorBoardOnly)
                        {
                            continue;
                        }

                        undoCumulativeCommand.Insert(new WallBoardTilingCommand(surface, wallBoard).ExecuteTiling());
                        continue;
                    case SurfaceType.WINDOW:
                    case SurfaceType.SHOWER_DRAIN_WALL:
                    case SurfaceType.BEV_WALL:
                    case SurfaceType.SLOPED_WALL:
                        break;
                    default:
                        continue;
                }


                if (!this.floorBoardOnly)
                {
                    // A window whose aperture sits in the room floor is a floor opening. It is
                    // left for the second pass, which may give it the floor board instead.
                    if (surface.Type == SurfaceType.WINDOW)
                    {
                        HalfAperture halfAperture = surface.Face.Construction as HalfAperture;
                        if (halfAperture?.Aperture?.Parent is RoomFloor)
                        {
                            continue;
                        }
                    }

                    undoCumulativeCommand.Insert(new WallBoardTilingCommand(surface, wallBoard).ExecuteTiling());
                }
            }

            // Second pass, run only when a reference wall exists. It repeats the exclusion and
            // aperture-side filters, then handles ceiling, window, door, plinth-opening and
            // shower-drain-ceiling surfaces.
            if (firstHorizontalSurface != null)
            {
                foreach (Priteza.Datamodel.Architect.Surface otherSurface in surfaces)
                {
                    if (TileSurfacesCommand.IsExcluded(otherSurface))
                    {
                        continue;
                    }

                    if ((otherSurface.Type == SurfaceType.DOOR || otherSurface.Type == SurfaceType.WINDOW)
                        && !this.HasApertureSides(otherSurface))
                    {
                        continue;
                    }

                    switch (otherSurface.Type)
                    {
                        case SurfaceType.Ceil:
                            // The surface origin mapped to 3D gives its Z height. Ceilings
                            // strictly between 0 and 340 are treated as mural tops. For example, a
                            // ledge at Z 110 gets the floor board with IsMuralTop set, while one
                            // at Z 340 or higher falls through to region copying.
                            double height = otherSurface.TransformTo3D(Point2D.Zero).Z;
                            if (height > 0 && height < 340)
                            {
                                if (floorBoard == null || (!this.floorBoardOnly && !this.hasExplicitSurfaces))
                                {
                                    continue;
                                }

                                undoCumulativeCommand.Insert(new SurfaceFloorTileCommand(otherSurface, floorBoard)
                                {
                                    IsMuralTop = true
                                }.Build());
                                continue;
                            }

                            // A ceiling at height below 0.01 counts as a mural top only when its
                            // construction is a RoomElement in a ShowerDrainGroup. Other near-zero
                            // ceilings break out of the switch to region copying.
                            if (height < 0.01
                                && otherSurface.Construction is RoomElement roomElement
                                && roomElement.Group is ShowerDrainGroup)
                            {
                                if (floorBoard == null || (!this.floorBoardOnly && !this.hasExplicitSurfaces))
                                {
                                    continue;
                                }

                                undoCumulativeCommand.Insert(new SurfaceFloorTileCommand(otherSurface, floorBoard)
                                {
                                    IsMuralTop = true
                                }.Build());
                                continue;
                            }

                            // Ceilings that match neither case leave the switch and are tiled from
                            // the reference wall's region further down.
                            break;
                        // Windows in the second pass only ever get the floor board, and only when
                        // their aperture's parent is the room floor. All other windows were
                        // already handled by the first pass, so they are skipped here.
                        case SurfaceType.WINDOW:
                        {
                            if (floorBoard == null
                                || (!this.floorBoardOnly && !this.hasExplicitSurfaces))
                            {
                                continue;
                            }

                            bool isOnFloor = false;
                            HalfAperture windowHalfAperture = otherSurface.Face.Construction as HalfAperture;
                            if (windowHalfAperture != null)
                            {
                                isOnFloor = windowHalfAperture.Aperture.Parent is RoomFloor;
                            }

                            if (!isOnFloor)
                            {
                                continue;
                            }

                            undoCumulativeCommand.Insert(new SurfaceFloorTileCommand(otherSurface, floorBoard).Build());
                            continue;
                        }
                        // Doors, plinth openings and shower-drain ceilings leave the switch. Doors
                        // in a floor aperture are floor-boarded just below; the rest go to region
                        // copying.
                        case SurfaceType.DOOR:
                        case SurfaceType.PLINTH_OPENING:
                        case SurfaceType.SHOWER_DRAIN_CEIL:
                            break;
                        default:
                            continue;
                    }

                    if (otherSurface.Type == SurfaceType.DOOR)
                    {
                        bool doorOnFloor = false;
                        if (otherSurface.Face.Construction is HalfAperture doorHalfAperture)
                        {
                            doorOnFloor = doorHalfAperture.Aperture.Parent is RoomFloor;
                        }

                        // A floor-level door either gets the floor board or, when the floor-board
                        // conditions fail, is skipped entirely; it never reaches region copying.
                        if (doorOnFloor)
                        {
                            if (floorBoard == null || (!this.floorBoardOnly && !this.hasExplicitSurfaces))
                            {
                                continue;
                            }

                            undoCumulativeCommand.Insert(new SurfaceFloorTileCommand(otherSurface, floorBoard).Build());
                            continue;
                        }
                    }

                    // Region copying: the surface centre is projected onto the reference wall, and
                    // the wall region at that height supplies the tiling or texture.
                    // FindWallBoardRegion is tried first. The plain region lookup at the projected
                    // point is the fallback, and surfaces with no region at all are skipped.
                    if (!this.floorBoardOnly)
                    {
                        Point2D pt = firstHorizontalSurface.Project(otherSurface.CenterPoint);
                        Region region = FindWallBoardRegion(pt, firstHorizontalSurface, room);
                        if (region == null)
                        {
                            region = firstHorizontalSurface.MainRegion.GetRegionAtHeight(pt);
                        }

                        if (region == null)
                        {
                            continue;
                        }

                        if (region is TiledRegion tiledRegion)
                        {
                            // For ceilings, a cut schema is tried first so that rectangular wall
                            // tiles appear as square pieces. When CreateCutSchema returns null,
                            // the wall's own schema is used unchanged.
                            if (otherSurface.Type == SurfaceType.Ceil)
                            {
                                Priteza.Datamodel.Tiling.SimpleSchema simpleSchema =
                                    this.CreateCutSchema(tiledRegion.TilingSchema);
                                if (simpleSchema != null)
                                {
                                    SurfaceTilingBase cutTiling = new SurfaceTilingBase(otherSurface, simpleSchema)
                                    {
                                        IsSilent = false
                                    };
                                    undoCumulativeCommand.Insert(cutTiling.Execute());
                                    continue;
                                }
                            }

                            SurfaceTilingBase regionTiling = new SurfaceTilingBase(otherSurface, tiledRegion.TilingSchema)
                            {
                                IsSilent = false
                            };
                            undoCumulativeCommand.Insert(regionTiling.Execute());
                        }
                        else if (region is TexturedRegion texturedRegion)
                        {
                            // Textured wall regions pass their material to the surface's fill
                            // region instead of a tiling.
                            undoCumulativeCommand.Insert(new TextureRegionCommand(
                                    texturedRegion.Material, otherSurface.MainRegion.FillRegion)
                                .Run());
                        }
                    }
                }
            }

            // Runs only when the tiled room is the current room and a floor board was given. It
            // also needs the board's fill section to have a schema, because that schema's main
            // tile thickness feeds each drain's mounting height.
            if (room == Get.CurRoom && floorBoard != null)
            {
                Priteza.Datamodel.Tiling.TilingSchema tilingSchema = floorBoard.FillSection?.TilingSchema;
                if (tilingSchema != null)
                {
                    foreach (ShowerDrainGroup showerDrainGroup in AutoEdgeCommand.GetGroups(false))
                    {
                        // Groups without a drain object are skipped. For the others, the mounting
                        // height change is recorded in the cumulative undo before the helper
                        // murals are refreshed from the new height.
                        if (showerDrainGroup.DrainObject != null)
                        {
                            double mountingHeight = showerDrainGroup.GetDrainObjectGlobalMountingHeight(tilingSchema.MainTile.Thickness);
                            undoCumulativeCommand.Insert(new SetMountingHeightCommand(CommandsStrings.SET_ELEMENT_MOUNTINGHEIGHT,
                                showerDrainGroup.DrainObject, mountingHeight, true, true).InvokeWithUndo(true));
                            showerDrainGroup.UpdateHelperMurals();
                        }
                    }
                }
            }

            // Called once after all surfaces are tiled, not per surface, and on every run, even
            // when nothing was inserted.
            TilingAligner.AlignAllTilings();
            return undoCumulativeCommand;
        }

        /// <summary>
        /// Builds a ceiling schema that cuts rectangular tiles to a square, taking the short side
        /// as the cut size. Only SimpleSchema tiles qualify, and only when they are not square and
        /// their angle is a multiple of a quarter turn (π/2). At 0 or π the tile must be narrower
        /// than it is tall, giving cut = Width; at an odd quarter turn it must be wider than tall,
        /// giving cut = Height. For example, 30 wide by 60 high at angle 0 gives 30×30, while 60×30
        /// at angle 0 gives null.
        /// </summary>
        private Priteza.Datamodel.Tiling.SimpleSchema CreateCutSchema(Priteza.Datamodel.Tiling.TilingSchema schema)
        {
            if (!(schema is Priteza.Datamodel.Tiling.SimpleSchema simpleSchema))
            {
                return null;
            }

            // Tolerance used for both the size comparison and the angle remainders, so near-square
            // tiles and near-right angles are treated as exact.
            double tolerance = 0.001;
            if (Math.Abs(simpleSchema.MainTile.Height - simpleSchema.MainTile.Width) < tolerance)
            {
                return null;
            }

            if (Math.Abs(simpleSchema.TileAngle % 1.5707963267948966) > tolerance)
            {
                return null;
            }

            double cutSize;
            if (Math.Abs(simpleSchema.TileAngle % Math.PI) < tolerance)
            {
                if (simpleSchema.MainTile.Width < simpleSchema.MainTile.Height)
                {
                    cutSize = simpleSchema.MainTile.Width;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Reached only for odd quarter turns. A tile whose width is not greater than its
                // height at that angle gets no cut schema.
                if (!(Math.Abs(simpleSchema.TileAngle % 1.5707963267948966) < tolerance)
                    || !(simpleSchema.MainTile.Width > simpleSchema.MainTile.Height))
                {
                    return null;
                }

                cutSize = simpleSchema.MainTile.Height;
            }

            // The cut fields are set on the object Clone returns, not on the schema passed in,
            // which belongs to the wall region.
            simpleSchema = (Priteza.Datamodel.Tiling.SimpleSchema)simpleSchema.Clone();
            simpleSchema.CutTile = true;
            simpleSchema.CuttedHeight = cutSize;
            simpleSchema.CuttedWidth = cutSize;
            return simpleSchema;
        }

        /// <summary>
        /// Returns true for any surface that is not on a half aperture. On an aperture it reports
        /// that aperture's CreateSides flag.
        /// </summary>
        private bool HasApertureSides(Priteza.Datamodel.Architect.Surface surface)
        {
            HalfAperture halfAperture = surface.Construction as HalfAperture;
            if (halfAperture == null)
            {
                return true;
            }

            return halfAperture.Aperture.CreateSides;
        }

        /// <summary>
        /// Finds the wall-board region level with point.Y on a wall whose fill is a
        /// WallTileBoardRegion. Sections are scanned in board order, and the first available
        /// section whose height range contains Y decides the result. A matching normal or corner
        /// section returns its first region. Any other section type redirects to the nearest normal
        /// or corner neighbour that has regions. Other walls, and points that match no section, use
        /// the plain region lookup at the end.
        /// </summary>
        private static Region FindWallBoardRegion(Point2D point, Priteza.Datamodel.Architect.Surface wallSurface, Room room)
        {
            if (wallSurface == null)
            {
                return null;
            }

            if (wallSurface.MainRegion.FillRegion is WallTileBoardRegion wallTileBoardRegion)
            {
                // The section heights below are measured against a shape built from the room
                // level's height.
                Rectangle2D shape = new Rectangle2D(
                    0.0, room.Level.Height);
                WallTBoardSectionCollection allSections = wallTileBoardRegion.WallTileBoard.GetAllSections();
                for (int index = 0; index < allSections.Count; index++)
                {
                    WallTileBoardSection wallTileBoardSection = allSections[index];
                    if (wallTileBoardSection.IsUnavailable)
                    {
                        continue;
                    }

                    // Sections that are not TilingSection are treated as NORMAL; only
                    // TilingSection carries its own type.
                    WBSectionType wbSectionType = ((!(wallTileBoardSection is Priteza.Datamodel.Tiles.Tiling.TilingSection)) ? WBSectionType.NORMAL : ((Priteza.Datamodel.Tiles.Tiling.TilingSection)wallTileBoardSection).Type);
                    double sectionMountingHeight = wallTileBoardRegion.WallTileBoard.GetSectionMountingHeight(wallTileBoardSection, shape);
                    double sectionTop = sectionMountingHeight + wallTileBoardSection.GetHeight(shape.Height, wallTileBoardRegion.WallTileBoard.Orientation);
                    // The range test is inclusive at both ends. Because it is written with
                    // negations, a NaN Y also skips the section.
                    if (!(point.Y >= sectionMountingHeight) || !(point.Y <= sectionTop))
                    {
                        continue;
                    }

                    if (wbSectionType == WBSectionType.NORMAL || wbSectionType == WBSectionType.CORNER)
                    {
                        // A matching normal section with no regions ends the search with null. The
                        // caller then falls back to its own region lookup.
                        if (wallTileBoardSection.SectionRegions.Count <= 0)
                        {
                            return null;
                        }

                        return wallTileBoardSection.SectionRegions[0];
                    }

                    // Searches backward and forward for the closest NORMAL or CORNER section that
                    // has at least one region. Sections of other types in between are passed over.
                    WallTileBoardSection previousSection = null;
                    WallTileBoardSection nextSection = null;
                    for (int previousIndex = index - 1; previousIndex >= 0; previousIndex--)
                    {
                        WallTileBoardSection candidate = allSections[previousIndex];
                        WBSectionType candidateType = ((!(candidate is Priteza.Datamodel.Tiles.Tiling.TilingSection)) ? WBSectionType.NORMAL : ((Priteza.Datamodel.Tiles.Tiling.TilingSection)candidate).Type);
                        if ((candidateType == WBSectionType.NORMAL || candidateType == WBSectionType.CORNER)
                            && candidate.SectionRegions.Count > 0)
                        {
                            previousSection = candidate;
                            break;
                        }
                    }

                    for (int nextIndex = index + 1; nextIndex < allSections.Count; nextIndex++)
                    {
                        WallTileBoardSection candidate = allSections[nextIndex];
                        WBSectionType candidateType = ((!(candidate is Priteza.Datamodel.Tiles.Tiling.TilingSection)) ? WBSectionType.NORMAL : ((Priteza.Datamodel.Tiles.Tiling.TilingSection)candidate).Type);
                        if ((candidateType == WBSectionType.NORMAL || candidateType == WBSectionType.CORNER)
                            && candidate.SectionRegions.Count > 0)
                        {
                            nextSection = candidate;
                            break;
                        }
                    }

                    // With no usable neighbour on either side, the scan stops and the plain region
                    // lookup at the end is used.
                    if (previousSection == null && nextSection == null)
                    {
                        break;
                    }

                    // The distance to the next section is measured from its mounting height, and
                    // to the previous one from its top (mounting height plus its first region's
                    // bounds height). For example, Y 120 with the previous top at 100 and the next
                    // start at 150 gives 20 against 30, so the previous section wins. Ties go to
                    // the next section.
                    double previousDistance = double.MaxValue;
                    double nextDistance = double.MaxValue;
                    if (nextSection != null)
                    {
                        nextDistance = wallTileBoardRegion.WallTileBoard.GetSectionMountingHeight(nextSection, shape);
                        nextDistance = Math.Abs(nextDistance - point.Y);
                    }

                    if (previousSection != null)
                    {
                        previousDistance = wallTileBoardRegion.WallTileBoard.GetSectionMountingHeight(previousSection, shape);
                        previousDistance += previousSection.SectionRegions[0].FullArea.GetBounds().Height;
                        previousDistance = Math.Abs(previousDistance - point.Y);
                    }

                    if (previousDistance < nextDistance)
                    {
                        if (previousSection != null)
                        {
                            return previousSection.SectionRegions[0];
                        }
                    }
                    else if (nextSection != null)
                    {
                        return nextSection.SectionRegions[0];
                    }
                }
            }

            return wallSurface.MainRegion.GetRegionAtHeight(point);
        }
    }
    /// <summary>
    /// Tiles the current room's surfaces with one tiling schema. The schema is cloned from the tile
    /// selector when the command is constructed, not when it runs. Walls, sloped walls and plafonds
    /// are never touched. Floor surfaces, and shower-drain and floor-aperture surfaces, are
    /// included only when includeFloor is set.
    /// </summary>
    internal class TileCurrentRoomCommand : Command
    {
        protected Priteza.Datamodel.Tiling.TilingSchema ActiveTilingSchema
        {
            get
            {
                return this.tilingSchema;
            }
            set
            {
                this.tilingSchema = value;
            }
        }

        private bool includeFloor { get; set; }

        protected Priteza.Datamodel.Tiling.TilingSchema tilingSchema;

        /// <summary>
        /// Taking the schema at construction means later tile-selector changes do not alter what
        /// this command lays, including on redo.
        /// </summary>
        public TileCurrentRoomCommand(string name, bool includeFloor) : base(name)
        {
            this.ActiveTilingSchema = Get.TileSelector.CurrentTilingSchema.Clone();
            this.includeFloor = includeFloor;
        }

        protected override Command DoCommand()
        {
            return this.TileRoom();
        }

        /// <summary>
        /// Does nothing when no room is current. Otherwise the ApplyRoomTilingCommand runs first,
        /// then each qualifying surface gets its own SurfaceTilingBase, and all of their undo
        /// commands go into one cumulative undo.
        /// </summary>
        protected Command TileRoom()
        {
            Command result;
            if (Get.Document.CurrentRoom == null)
            {
                result = DoNothing;
            }
            else
            {
                UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
                Document document = Get.Document;
                undoCumulativeCommand.Insert(new ApplyRoomTilingCommand(string.Empty).InvokeWithUndo(true));
                foreach (Priteza.Datamodel.Architect.Surface surface in document.CurrentRoom.AllSurfaces)
                {
                    if (surface.Type != SurfaceType.Wall
                        && surface.Type != SurfaceType.SLOPED_WALL
                        && surface.Type != SurfaceType.PLAFOND)
                    {
                        Mural mural = surface.Construction as Mural;
                        // Non-mural surfaces pass. Murals pass only if not ForbidAutoTiling and
                        // either outside a ShowerDrainGroup or, with includeFloor, listed among
                        // that group's own surfaces.
                        if (mural == null || (!mural.ForbidAutoTiling
                                              && (!(mural.Group is ShowerDrainGroup) || (this.includeFloor
                                                      && ((ShowerDrainGroup)mural.Group)
                                                          .GetSurfaces().Contains(surface)))))
                        {
                            if (!(surface.Construction is VerticalRoundedMural))
                            {
                                if (surface.Construction is HalfAperture halfAperture)
                                {
                                    // && binds tighter than ||, so plinths and apertures owned by
                                    // rounded murals or ceilings are always skipped. Only
                                    // floor-owned apertures depend on includeFloor.
                                    if (halfAperture.Aperture.Type == ApertureTypes.PLINTH
                                        || halfAperture.Aperture.Owner is VerticalRoundedMural
                                        || halfAperture.Aperture.Owner is RoomCeil
                                        || halfAperture.Aperture.Owner is RoomFloor
                                        && !this.includeFloor)
                                    {
                                        continue;
                                    }
                                }

                                if (surface.Type != SurfaceType.Floor || this.includeFloor)
                                {
                                    Point2D point2D = Point2D.NaN;
                                    // With floor optimisation off, the new floor tiling tries to
                                    // keep the existing start point so the joints stay in line.
                                    // NaN lets SurfaceTilingBase choose its own start.
                                    if (surface.Type == SurfaceType.Floor && !TileOptimizer.Instance.IsFloorOptimizationEnabled())
                                    {
                                        point2D = this.GetMatchingStartingPoint(surface);
                                    }

                                    SurfaceTilingBase surfaceTiling = new SurfaceTilingBase(surface, this.ActiveTilingSchema, point2D)
                                    {
                                        IsCumulative = false,
                                        IsSilent = false
                                    };
                                    undoCumulativeCommand.Insert(surfaceTiling.Execute());
                                }
                            }
                        }
                    }
                }

                Get.CurRegion = Get.CurRegion;
                result = undoCumulativeCommand;
            }

            return result;
        }

        /// <summary>
        /// Returns the floor's current starting point when the new tile lines up with the old one,
        /// otherwise NaN. It returns NaN when the surface is not already a tiled region. The start
        /// is kept for the same tile ID, or when the larger size in either dimension is an exact
        /// multiple of the smaller. For example, old 60×30 and new 30×30 gives 60 % 30 = 0, so the
        /// start is kept. Old 25×40 and new 20×30 leaves 5 and 10, so the result is NaN.
        /// </summary>
        private Point2D GetMatchingStartingPoint(Priteza.Datamodel.Architect.Surface surface)
        {

            TiledRegion tiledRegion = surface.MainRegion.FillRegion as TiledRegion;
            if (tiledRegion == null)
            {
                return Point2D.NaN;
            }

            Priteza.Datamodel.Tiles.Tile existingTile = tiledRegion.TilingSchema.MainTile;
            Priteza.Datamodel.Tiles.Tile newTile = this.ActiveTilingSchema.MainTile;
            if (existingTile.TileID == newTile.TileID)
            {
                return tiledRegion.StartingPoint;
            }

            // Equal sizes in a dimension take the second branch and leave remainder 0, so matching
            // widths alone are enough to keep the start point.
            double widthRemainder = ((existingTile.Width > newTile.Width) ? (existingTile.Width % newTile.Width) : (newTile.Width % existingTile.Width));
            double heightRemainder = ((existingTile.Height > newTile.Height) ? (existingTile.Height % newTile.Height) : (newTile.Height % existingTile.Height));
            if (widthRemainder == 0.0 || heightRemainder == 0.0)
            {
                return tiledRegion.StartingPoint;
            }

            return Point2D.NaN;
        }
    }
    /// <summary>
    /// Tiles every face of one half aperture, plus its hollow face, with a single schema. Each
    /// face's fill region gets its own TileRegionCommand with AutoCreate and IsDirectional off.
    /// Edges and optimisation follow when the user settings ask for them.
    /// </summary>
    internal class TileApertureCommand : Command
    {
        protected Priteza.Datamodel.Tiling.TilingSchema ActiveTilingSchema
        {
            get
            {
                return this.tilingSchema;
            }
        }

        private HalfAperture m_halfAperture { get; set; }

        protected Priteza.Datamodel.Tiling.TilingSchema tilingSchema;

        /// <summary>
        /// Without a half aperture, the current half aperture is taken when the command runs.
        /// </summary>
        public TileApertureCommand(string name) : base(name)
        {
            this.tilingSchema = Get.TileSelector.CurrentTilingSchema.Clone();
        }

        public TileApertureCommand(string name, HalfAperture halfAperture, Priteza.Datamodel.Tiling.TilingSchema schema) : base(name)
        {
            this.m_halfAperture = halfAperture;
            // A null schema falls back to a clone of the tile selector's current schema.
            this.tilingSchema = schema ?? Get.TileSelector.CurrentTilingSchema.Clone();
        }

        protected override Command DoCommand()
        {
            // The resolved half aperture is stored back in the field, so a later run keeps tiling
            // the same aperture even if the selection has changed.
            if (this.m_halfAperture == null)
            {
                this.m_halfAperture = Get.CurHalfAperture;
            }

            HalfAperture halfAperture = this.m_halfAperture;
            Command result;
            if (halfAperture == null)
            {
                result = DoNothing;
            }
            else
            {
                UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
                // Faces whose surface has no fill region are skipped and add nothing to the undo.
                foreach (ConstructionFace constructionFace in halfAperture.Faces)
                {
                    Region fillRegion = constructionFace.Surface.MainRegion.FillRegion;
                    if (fillRegion != null)
                    {
                        TileRegionCommand regionCommand = new TileRegionCommand(string.Empty, fillRegion, this.ActiveTilingSchema)
                        {
                            AutoCreate = false,
                            IsDirectional = false
                        };
                        undoCumulativeCommand.Insert(regionCommand.ExecuteCommand());
                    }
                }

                if (halfAperture.HollowFace != null)
                {
                    Region fillRegion = halfAperture.HollowFace.Surface.MainRegion.FillRegion;
                    if (fillRegion != null)
                    {
                        TileRegionCommand regionCommand = new TileRegionCommand(string.Empty, fillRegion, this.ActiveTilingSchema)
                        {
                            AutoCreate = false,
                            IsDirectional = false
                        };
                        undoCumulativeCommand.Insert(regionCommand.ExecuteCommand());
                    }
                }

                // Edge updating runs after all faces are tiled and is inserted only when
                // UpdateEdges returns a command.
                if (Get.PritezaSettings.CurrentUserSettings.AutocreateEdges)
                {
                    Command command = AutoEdgeCommand.UpdateEdges();
                    if (command != null)
                    {
                        undoCumulativeCommand.Insert(command.InvokeWithUndo(true));
                    }
                }

                // Optimisation is queued last, after tiling and edges, and is scoped to this half
                // aperture.
                if (Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling)
                {
                    undoCumulativeCommand.Insert(new OptimizeTilingCommand(halfAperture).InvokeWithUndo(true));
                }

                result = undoCumulativeCommand;
            }

            return result;
        }
    }
    /// <summary>
    /// Lays the command's wall tile board on the current half aperture: first on its hollow face,
    /// if there is one, then on every face. The sub-commands go into one undo, and the command does
    /// nothing without a current half aperture.
    /// </summary>
    internal sealed class ApertureWallBoardCommand : WallTileBoardCommand
    {
        public ApertureWallBoardCommand(string name) : base(name, null)
        {
        }

        protected override Command DoCommand()
        {
            HalfAperture halfAperture = Get.CurHalfAperture;
            Command result;
            if (halfAperture == null)
            {
                result = DoNothing;
            }
            else
            {
                UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
                if (halfAperture.HollowFace != null)
                {
                    undoCumulativeCommand.Insert(new WallBoardTilingCommand(halfAperture.HollowFace.Surface, this.WallTileBoard).ExecuteTiling());
                }

                foreach (ConstructionFace constructionFace in halfAperture.Faces)
                {
                    undoCumulativeCommand.Insert(new WallBoardTilingCommand(constructionFace.Surface, this.WallTileBoard).ExecuteTiling());
                }

                result = undoCumulativeCommand;
            }

            return result;
        }
    }
    /// <summary>
    /// Tiles the current room's ceiling fill region with the tile selector's schema, which is
    /// cloned at construction. The TileRegionCommand uses its default options here, unlike the
    /// aperture command, which turns AutoCreate and IsDirectional off.
    /// </summary>
    internal class TileCeilingCommand : Command
    {
        protected Priteza.Datamodel.Tiling.TilingSchema ActiveTilingSchema
        {
            get
            {
                return this.tilingSchema;
            }
        }

        protected Priteza.Datamodel.Tiling.TilingSchema tilingSchema;

        public TileCeilingCommand(string name) : base(name)
        {
            this.tilingSchema = Get.TileSelector.CurrentTilingSchema.Clone();
        }

        protected override Command DoCommand()
        {
            Room curRoom = Get.CurRoom;
            Command result;
            if (curRoom == null)
            {
                result = DoNothing;
            }
            else
            {
                UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
                // When the ceiling surface has no fill region, the returned cumulative command
                // holds nothing.
                Region fillRegion = curRoom.Ceil.Surface.MainRegion.FillRegion;
                if (fillRegion != null)
                {
                    TileRegionCommand regionCommand = new TileRegionCommand(string.Empty, fillRegion, this.ActiveTilingSchema);
                    undoCumulativeCommand.Insert(regionCommand.ExecuteCommand());
                }

                result = undoCumulativeCommand;
            }

            return result;
        }
    }
    /// <summary>
    /// Lays the inherited floor tile board on the current room's ceiling surface through
    /// SurfaceFloorTileCommand; it does nothing without a current room.
    /// </summary>
    internal class CeilingFloorBoardCommand : FloorTileBoardCommand
    {
        public CeilingFloorBoardCommand(string name) : base(name)
        {
        }

        protected override Command DoCommand()
        {
            Room curRoom = Get.CurRoom;
            Command result;
            if (curRoom == null)
            {
                result = DoNothing;
            }
            else
            {
                UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
                undoCumulativeCommand.Insert(new SurfaceFloorTileCommand(curRoom.Ceil.Surface, this.FloorTileBoard).Build());
                result = undoCumulativeCommand;
            }

            return result;
        }
    }
    /// <summary>
    /// Lays the inherited wall tile board on the current room's ceiling surface; it does nothing
    /// without a current room.
    /// </summary>
    internal sealed class CeilingWallBoardCommand : WallTileBoardCommand
    {
        public CeilingWallBoardCommand(string name) : base(name, null)
        {
        }

        protected override Command DoCommand()
        {
            Room curRoom = Get.CurRoom;
            Command result;
            if (curRoom == null)
            {
                result = DoNothing;
            }
            else
            {
                UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
                undoCumulativeCommand.Insert(new WallBoardTilingCommand(curRoom.Ceil.Surface, this.WallTileBoard).ExecuteTiling());
                result = undoCumulativeCommand;
            }

            return result;
        }
    }
    /// <summary>
    /// Base for commands that act on a room. Running the command always targets the current room,
    /// while BuildRoomCommand can be called directly with any room.
    /// </summary>
    public abstract class RoomBoardCommand : Command
    {
        public RoomBoardCommand(string name) : base(name)
        {
        }

        /// <summary>
        /// Sealed so that subclasses cannot bypass the current-room check. With no current room the
        /// result is DoNothing and BuildRoomCommand is never called.
        /// </summary>
        protected sealed override Command DoCommand()
        {
            return Get.CurRoom != null ? BuildRoomCommand(Get.CurRoom) : DoNothing;
        }

        public abstract Command BuildRoomCommand(Room room);
    }
    internal partial class FloorBoardCommand : Command
    {
        /// <summary>
        /// Lays the floor board on the region (without one, the current region); a board on the
        /// top of a mural is marked so.
        /// </summary>
        public FloorBoardCommand(string description, Priteza.Datamodel.Tiling.Boards.FloorTileBoard floorTileBoard, Region region, bool isMuralTop)
            : base(description)
        {
            this.floorBoard = floorTileBoard;
            this.region = region;
            this.isMuralTop = isMuralTop;
            this.enabled = true;
        }

        /// <summary>
        /// Copied into the new board region's IsMuralTop so that the region is marked as a mural
        /// top.
        /// </summary>
        private readonly bool isMuralTop;

        /// <summary>
        /// Replaces the region by a region of the board, with the joints of the joint selector
        /// and the grout of the surface, and lays its sections. Undo puts the old region back;
        /// redo runs this again.
        /// </summary>
        protected override Command DoCommand()
        {
            // A disabled command or a missing board returns DoNothing before any region is read.
            if (!this.enabled || this.floorBoard == null)
            {
                return DoNothing;
            }
            Region target = this.region ?? RegionCommands.CurrentRegion;
            // The target must sit under a FilledRegion and must be either its fill region or one
            // of its cosmetic regions. Any other region returns DoNothing without changes.
            FilledRegion filledRegion = target?.ParentRegion as FilledRegion;
            if (target == null || filledRegion == null)
            {
                return DoNothing;
            }
            if (target != filledRegion.FillRegion && filledRegion.CosmeticRegions.IndexOf(target) == -1)
            {
                return DoNothing;
            }

            // Joint settings come from the joint selector, while the grout comes from the surface,
            // so neighbouring tilings on that surface keep its joint colour.
            Priteza.Datamodel.Tiling.JointSettings joints = Get.JointSelector.CreateJointSettings();
            joints.Grout = TileRegionCommand.GetJointColor(filledRegion.Surface);
            // The board is cloned so that later edits to the command's board object do not reach
            // the placed region.
            this.FloorBoardRegion = new Priteza.Datamodel.Regions.FloorTileBoardRegion(joints)
            {
                FloorTileBoard = this.floorBoard.Clone(),
                IsMuralTop = this.isMuralTop
            };

            RegionReplacer.ReplaceFillRegion(target, this.FloorBoardRegion, filledRegion);
            // If the replacement gave the new region no full area, it takes a clone of the
            // target's area. This happens before DoTileRegion runs, which tiles that area.
            if (this.FloorBoardRegion.FullArea == null)
            {
                this.FloorBoardRegion.FullArea = target.FullArea?.Clone();
            }
            this.FloorBoardRegion.DoTileRegion(false);

            // The surface is invalidated for tiling changes and its shower sides are updated only
            // after tiling, so both see the new board region.
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(filledRegion.Surface, Priteza.Framework.ModuleCommunications.ChangeAspect.Tiling);
            TileRegionCommand.UpdateShowerSides(filledRegion.Surface);
            // The returned RegionFillCommand carries both the old target and the new board region
            // so that the fill can be undone.
            return new RegionFillCommand(this, target, this.FloorBoardRegion, filledRegion, null);
        }

        /// <summary>
        /// Setting this to false turns later runs into DoNothing without clearing the board or
        /// region.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }

        protected Priteza.Datamodel.Tiling.Boards.FloorTileBoard FloorBoard
        {
            get
            {
                return this.floorBoard;
            }
            set
            {
                this.floorBoard = value;
            }
        }

        private Priteza.Datamodel.Regions.FloorTileBoardRegion FloorBoardRegion
        {
            get
            {
                return this.floorBoardRegion;
            }
            set
            {
                this.floorBoardRegion = value;
            }
        }

        private Region region;

        private bool enabled;

        protected Priteza.Datamodel.Tiling.Boards.FloorTileBoard floorBoard;

        private Priteza.Datamodel.Regions.FloorTileBoardRegion floorBoardRegion;

        /// <summary>
        /// Returns the smallest squared segment distance between any line and any point sampled
        /// from the area outline by CreatePointsFromShape. It checks every line against every
        /// point. With no lines or no sampled points it returns double.MaxValue.
        /// </summary>
        private static double GetMinDistanceSquared(Line2DCollection lines, Area area)
        {
            double minDistance = double.MaxValue;
            Point2DCollection point2DCollection = ShapeTools.CreatePointsFromShape(area, null, 1.0);
            foreach (Line2D line2D in lines)
            {
                foreach (Point2D p in point2DCollection)
                {
                    double distance = line2D.PtSegDistSq(p);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                    }
                }
            }

            return minDistance;
        }

        /// <summary>
        /// Calls DoCommand directly and returns its result, which is the RegionFillCommand or
        /// DoNothing.
        /// </summary>
        public Command Execute()
        {
            return this.DoCommand();
        }
    }
}
