/*
 * Implements undoable commands for apertures and surface regions, plus a small value type holding
 * element and aperture dimensions. The DoCommand methods mostly change the model directly and
 * return a command that restores the old state. That command is either a new instance built with
 * the old value, or an UndoCumulativeCommand that collects sub-commands and their undo results.
 * The aperture commands move the level's current aperture and half, either by cycling through the
 * room's halves or by finding the half on the visible face under a point.
 * ApplyTilingCompositionCommand rebuilds a room's tiling from a composition in a fixed order, with
 * edge auto-creation suspended meanwhile. PlacementInfo uses NaN for any value that was not read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// A command to switch to the back or front half of the current aperture.
    /// </summary>
    public class ApertureCycleCommand : PlacementCommand
    {
        /// <summary>
        /// Create a new command.
        /// </summary>
        public ApertureCycleCommand(string commandName) : base(commandName)
        {
            Considerable = false;
        }

        /// <summary>
        /// Steps backwards through the room's half apertures, wrapping from the first to the last.
        /// With three halves and the current one at index 0, the index becomes -1 and then 2. A
        /// half not found in the list gives IndexOf -1, so the result is the element at Count - 2.
        /// </summary>
        private HalfAperture GetPrevHalfAperture(HalfAperture currentHalfAperture)
        {
            List<HalfAperture> halfApertures = EffectiveRoom.GetHalfsApertures();
            // With zero or one half there is nothing to cycle to, so the current half is returned
            // and DoCommand re-selects it.
            if (halfApertures.Count <= 1)
                return currentHalfAperture;

            int prevIndex = halfApertures.IndexOf(currentHalfAperture);
            prevIndex--;
            if (prevIndex < 0)
                prevIndex += halfApertures.Count;
            return halfApertures[prevIndex];
        }

        /// <summary>
        /// Execute the command.
        /// </summary>
        protected override Command DoCommand()
        {
            // Without a current half there is nothing to cycle from, so DoNothing is returned.
            HalfAperture firstHalf = EffectiveRoom.CurrentHalfAperture;
            if (firstHalf == null)
                return DoNothing;

            HalfAperture newHalf = GetPrevHalfAperture(firstHalf);

            // change the current aperture to the half
            EffectiveRoom.Level.CurrentAperture = newHalf.Aperture;

            // Collects the steps of the switch; it is what DoCommand returns, so it has to hold
            // everything needed to reverse the cycle.
            UndoCumulativeCommand command = new UndoCumulativeCommand(this){Considerable = false};
            // create the command to change the properties
            command.Insert(new ApertureSelectCommand2(newHalf.Aperture).Execute());

            // execute the command to change the current aperture setting
            command.Insert(new UndoHalfApertureCommand(firstHalf));
            // change the current aperture half (fires aperture changed event) - this is necessary to correctly update the aperture properties if hide swing is enabled
            newHalf.SetAsCurrent();
            // Invalidated only after SetAsCurrent, so it follows the half just made current.
            Updator.CurHalfAperture.Invalidate();
            // The placement command is created last, after the current half has changed.
            command.Insert(CreatePlacementCommand());
            return command;
        }
    }

    /// <summary>
    /// A command to change the current aperture and apply its current properties to it.
    /// </summary>
    public class ApertureSelectCommand : PlacementCommand
    {
        /// <summary>
        /// Chooses the DoCommand path: true hands the aperture to ApertureSelectCommand2; false
        /// makes it current and picks the half lying on the current visible face.
        /// </summary>
        private readonly bool changeApertureProperties;

        /// <summary>
        /// Create a new command with the aperture changed through this constructor.
        /// If no aperture is specified, currently visible face will be searched.
        /// </summary>
        public ApertureSelectCommand(string commandName, Point2D point, bool changeApertureProperties) : base(commandName)
        {
            // The point is only searched when no aperture was given; the aperture constructor
            // passes Point2D.NaN here.
            Point = point;
            this.changeApertureProperties = changeApertureProperties;
            Considerable = false;
        }

        /// <summary>
        /// Create a new command with the aperture specified.
        /// </summary>
        public ApertureSelectCommand(string commandName, Aperture aperture, bool changeApertureProperties) : this(commandName, Point2D.NaN, changeApertureProperties)
        {
            Aperture = aperture;
        }

        /// <summary>
        /// Point to find an aperture in.
        /// </summary>
        protected Point2D Point { get; }

        /// <summary>
        /// The aperture to change the current to.
        /// </summary>
        protected Aperture Aperture { get; }

        /// <summary>
        /// Execute the command.
        /// </summary>
        protected override Command DoCommand()
        {
            ConstructionFace currFace = Get.CurrentVisibleFace;
            // An aperture given to the constructor takes precedence; otherwise the visible face is
            // searched at Point, and a failed search or a missing face ends the command with
            // DoNothing.
            Aperture aperture = Aperture ?? FindApertureAt(currFace, Point);
            if (aperture == null)
                return DoNothing;

            return changeApertureProperties ? ChangeCurrentAperture(aperture) : ChangeCurrentApertureAndSelectFace(aperture, currFace);
        }

        private Command ChangeCurrentAperture(Aperture aperture)
        {
            return new ApertureSelectCommand2(aperture, true).Execute();
        }

        /// <summary>
        /// Makes the aperture current and, where one of its halves lies on the given face, that
        /// half too. BackHalf is compared first; FrontHalf may be null and is compared only when
        /// present. When neither half lies on the face, newHalf stays null and SetAsCurrent is not
        /// called.
        /// </summary>
        private Command ChangeCurrentApertureAndSelectFace(Aperture aperture, ConstructionFace face)
        {
            Aperture prevAperture = EffectiveRoom.Level.CurrentAperture;
            HalfAperture prevHalf = prevAperture?.CurrentHalf;

            HalfAperture newHalf = null;
            if (aperture.BackHalf.Face == face)
                newHalf = aperture.BackHalf;
            else if (aperture.FrontHalf != null && aperture.FrontHalf.Face == face)
                newHalf = aperture.FrontHalf;

            // Deselection runs before the no-change check, so the level's apertures are deselected
            // even when the command then does nothing.
            Get.CurLevel.Apertures.DeselectAll();

            // Nothing changes when the same aperture is picked and its current half already is the
            // matched one; with no matching half this holds only if that aperture had no current
            // half.
            if (prevAperture == aperture && prevAperture.CurrentHalf == newHalf)
                return DoNothing;

            EffectiveRoom.Level.CurrentAperture = aperture;
            if (newHalf != null)
                newHalf.SetAsCurrent();
            // Returned with the previous aperture and half so that running it restores them.
            return new SetCurrentApertureCommand(this, EffectiveRoom.Level, prevAperture, prevHalf, false);
        }

        /// <summary>
        /// Get an aperture from the face, optionally specifying a point for the search to be in.
        /// </summary>
        protected Aperture FindApertureAt(ConstructionFace face, Point2D point)
        {
            // Three searches run in order and the first match wins: half apertures on the face
            // itself, then, for a wall face with an available roof bevel, those on the bevel's
            // bottom face, then the bottom faces of the bevel's dormers.
            if (face == null)
                return null;

            // Every connection surface of the face is tested against every half aperture of the
            // face; a hit needs the half to contain the surface and the surface's full main-region
            // area, projected onto this face's surface, to contain the point.
            foreach (Surface surface in face.GetAllConnectionSurfaces())
                foreach (HalfAperture halfAperture in face.GetAllHalfApertures())
                    if (halfAperture.ContainsSurface(surface) && face.Surface.Project(surface.MainRegion.FullArea, surface, true).Contains(point))
                        return halfAperture.Aperture;

            WallFace wallFace = face as WallFace;
            if (wallFace != null)
            {
                Wall wall = wallFace.Wall;
                RoofBevel roofBevel = wall.RoofBevel;
                // Without an available roof bevel the search ends here.
                if (!wall.RoofBevel.IsAvailable)
                    return null;

                {
                    // The point is lowered by the wall height before testing the bevel's bottom
                    // face; for example Y = 2800 on a wall 2500 high becomes 300.
                    Point2D p1 = point;
                    p1.Y -= wall.Height;

                    foreach (Surface surface in roofBevel.BottomFace.GetAllConnectionSurfaces())
                        foreach (HalfAperture halfAperture in roofBevel.BottomFace.HalfsApertures)
                            if (halfAperture.ContainsSurface(surface) && roofBevel.BottomFace.Surface.Project(surface.MainRegion.FullArea, surface, true).Contains(p1))
                                return halfAperture.Aperture;
                }
                {
                    Point2D p2 = point;
                    foreach (RoofDormer roofDormer in roofBevel.RoofDormers)
                        foreach (Surface surface in roofDormer.BottomFace.GetAllConnectionSurfaces())
                        {
                            // Only surfaces whose face is built by a HalfAperture can match; other
                            // surfaces are still projected but never returned.
                            HalfAperture halfAperture = surface.Face.Construction as HalfAperture;
                            // Dormer surfaces are projected onto the original face's surface, not
                            // the bevel's, and tested with the unshifted point.
                            Area area = face.Surface.Project(surface.MainRegion.FullArea, surface, true);
                            // Despite its name, this value is a Y offset: the dormer's DistanceY
                            // stretched by the bevel slope, minus DistanceY itself. With DistanceY
                            // 1000 and an Angle of π/3 radians, cos is 0.5, giving 2000 - 1000 =
                            // 1000; an Angle of 0 gives no offset.
                            double angle = roofDormer.DistanceY / Math.Cos(roofBevel.Angle) - roofDormer.DistanceY;
                            area.Transform(AffineTransform.GetTranslateInstance(0.0, angle));
                            if (halfAperture != null && area.Contains(p2))
                                return halfAperture.Aperture;
                        }
                }
            }
            // No search matched, or the face is not a wall face.
            return null;
        }
    }

    /// <summary>
    /// Contains extra info for sizeables
    /// </summary>
    public struct PlacementInfo
    {

        /// <summary>
        /// Dimensions and position of a placed element; NaN marks a value that was not read, such
        /// as an aperture's thickness or an unconnected element's location.
        /// </summary>
        private readonly double width;
        private readonly double thickness;
        private readonly double height;
        private readonly Point3D location;
        private readonly double angle;

        /// <summary>
        /// Chaining to this() zero-initialises the struct first, which leaves the three Reserved
        /// values at 0.
        /// </summary>
        public PlacementInfo(double width, double thickness, double height, Point3D location, double angle) : this()
        {
            this.width = width;
            this.height = height;
            this.thickness = thickness;
            this.location = location;
            this.angle = angle;
        }

        /// <summary>
        /// Angle becomes NaN.
        /// </summary>
        public PlacementInfo(double width, double thickness, double height, Point3D location) : this(width, thickness, height, location, double.NaN)
        {
        }

        public PlacementInfo(double width, double thickness, double height, double locX, double locY, double locZ) : this(width, thickness, height, new Point3D(locX, locY, locZ), double.NaN)
        {
        }

        public double Width
        {
            get { return width; }
        }

        public double Height
        {
            get { return height; }
        }

        public double Thickness
        {
            get { return thickness; }
        }

        public Point3D Location
        {
            get { return location; }
        }

        /// <summary>
        /// This and the other two Reserved values are get-only and no constructor assigns them, so
        /// they always read 0.
        /// </summary>
        public double ReservedOne
        {
            get;
        }

        public double ReservedTwo
        {
            get;
        }

        public double ReservedThree
        {
            get;
        }

        /// <summary>
        /// NaN unless the five-argument constructor received an angle; GetRoomElementPlacement
        /// supplies one only for connected elements.
        /// </summary>
        public double Angle
        {
            get { return angle; }
        }
    }

    /// <summary>
    /// Contains useful functions used for sizeable
    /// </summary>
    public class PlacementInfoFactory
    {
        /// <summary>
        /// Private, so the class cannot be instantiated from outside and is used through its static
        /// methods.
        /// </summary>
        private PlacementInfoFactory()
        {
        }

        /// <summary>
        /// Location and angle are read only when the element has a connector, otherwise both stay
        /// NaN; width, thickness and height are always copied.
        /// </summary>
        public static PlacementInfo GetRoomElementPlacement(RoomElement item)
        {
            Point3D location = Point3D.NaN;
            double angle = double.NaN;
            if (item.Connector != null)
            {
                location = item.Location;
                angle = item.Angle;
            }
            return new PlacementInfo(item.Width, item.Thickness, item.Height, location, angle);
        }

        /// <summary>
        /// Packs the aperture's position into a Point3D, with Distance as X, Depth as Y and
        /// MountingHeight as Z, read only when the aperture has an owner. Thickness is always NaN,
        /// and ApplyAperturePlacement reads the same mapping back.
        /// </summary>
        public static PlacementInfo GetApertureplacement(Aperture aperture)
        {
            Point3D location = Point3D.NaN;
            if (aperture.Owner != null)
                location = new Point3D(aperture.Distance, aperture.Depth, aperture.MountingHeight);
            return new PlacementInfo(aperture.Width, double.NaN, aperture.Height, location);
        }

        /// <summary>
        /// Gives the aperture the placement read by GetApertureplacement: width, height, and the
        /// location as distance, depth and mounting height. A NaN value leaves that one unchanged.
        /// </summary>
        public static void ApplyAperturePlacement(Aperture aperture, PlacementInfo placement)
        {
            // Thickness and Angle are never applied, and each value is tested on its own, so a
            // placement carrying only a height changes just the height.
            if (!double.IsNaN(placement.Width))
                aperture.Width = placement.Width;
            if (!double.IsNaN(placement.Height))
                aperture.Height = placement.Height;
            if (!double.IsNaN(placement.Location.X))
                aperture.Distance = placement.Location.X;
            if (!double.IsNaN(placement.Location.Y))
                aperture.Depth = placement.Location.Y;
            if (!double.IsNaN(placement.Location.Z))
                aperture.MountingHeight = placement.Location.Z;
        }
    }

    /// <summary>
    /// Command to apply selected region composition
    /// </summary>
    public class ApplyTilingCompositionCommand : Command
    {
        /// <summary>
        /// Not readonly because a null room is replaced by the current room when the command runs.
        /// </summary>
        private Room m_room;
        private readonly TilingComposition m_composition;
        /// <summary>
        /// processAlignEdgesTiles adds an OptimizeTilingCommand pass; updateWallBoards rebuilds the
        /// composition's wallboards before any other step.
        /// </summary>
        private readonly bool processAlignEdgesTiles;
        private readonly bool updateWallBoards;

        /// <summary>
        /// Constructor that sets region composition and room
        /// </summary>
        public ApplyTilingCompositionCommand(TilingComposition composition, Room room, bool processAlignEdgesTiles, bool updateWallBoards = true)
            : base(CommandsStrings.APPLY_TILING_COMPOSITION)
        {
            m_room = room;
            m_composition = composition;
            this.processAlignEdgesTiles = processAlignEdgesTiles;
            this.updateWallBoards = updateWallBoards;
        }

        /// <summary>
        /// Execute command
        /// </summary>
        protected override Command DoCommand()
        {
            if (m_room == null)
                m_room = Get.CurRoom;

            // The rebuild is dispatched through the operation manager by its signature string,
            // before the room's regions are cleared.
            if (updateWallBoards)
                Get.OperationManager.Execute("void TilingFunctionality::RebuildTilingCompositionWallboards(TilingComposition)", m_composition);

            // Edge auto-creation is switched off while the regions and tiling are rebuilt, and the
            // saved value is written back afterwards; edges are then updated once through
            // AutoEdgeCommand, only for the current room.
            bool oldEdgesValue = Get.PritezaSettings.CurrentUserSettings.AutocreateEdges;
            Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = false;

            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            // All surface regions of the room are deleted first, so the new tiling is built on
            // cleared surfaces.
            command.Add(new RoomSurfaceCommand(CommandsStrings.DELETE_ALL_SURFACE_REGIONS,
                                                           true, true, true, true).CommandForRoom(
                                                               m_room));

            // Pending updates are applied only when the room is the current room.
            if (m_room == Get.CurRoom)
                ChangeManager.PerformUpdate();

            // create floor tiling if composition has defined floor tile
            if (m_composition.EnabledTileFloor)
            {
                // The floor tile's autopattern is preferred; when no TilingSchema comes back, a
                // SimpleSchema of the tile is used. BuildWallBoard chooses its schema the same
                // way.
                TilingSchema floorSchema = Get.OperationManager.Execute("TilingSchema TilingFunctionality::LoadAutopattern(Tile tile)", m_composition.FloorTile) as TilingSchema;
                if (floorSchema == null)
                    floorSchema = new SimpleSchema(m_composition.FloorTile);

                command.Insert(new RoomTilingCommand(CommandsStrings.TILE_FLOOR, floorSchema, m_room).InvokeWithUndo(true));
            }

            // create wall boards if they are defined
            if (m_composition.TileWalls)
            {
                // BuildWallBoard returns null when there are no wallboard area properties or no
                // tile for the chosen tiling type; then no wall tiling is added.
                var wallBoard = CreateWallboard();
                if (wallBoard != null)
                    command.Insert(new TileSurfacesCommand(wallBoard, (FloorTileBoard)null, false).BuildRoomCommand(m_room));
            }

            if (processAlignEdgesTiles)
                command.Insert(new OptimizeTilingCommand().BuildRoomCommand(m_room));

            // create regions for sanitary areas
            command.Insert(new SanitaryTilingCommand(CommandsStrings.CREATE_REGION, m_room, m_composition).InvokeWithUndo(true));

            Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = oldEdgesValue;

            if (m_room == Get.CurRoom)
            {
                // A null result inserts nothing.
                Command sanitaryCommand = AutoEdgeCommand.UpdateEdges();
                if (sanitaryCommand != null)
                    command.Insert(sanitaryCommand.InvokeWithUndo(false));
            }

            return command;
        }

        private WallTileBoard CreateWallboard()
        {
            return BuildWallBoard(m_composition);
        }

        /// <summary>
        /// Creates WallTileBoard for sanitary areas
        /// </summary>
        public static WallTileBoard BuildWallBoard(TilingComposition composition)
        {
            // Returns null when there is nothing to build from: no composition, no wallboard area
            // properties, or a tiling type without a tile.
            if (composition == null)
                return null;

            SanitaryAreaTilingProperties areaProperties = composition.GetAreaProperties(RegionAllocationTypes.Wallboard);
            if (areaProperties == null)
                return null;

            // A Wallboard tiling type returns the area's stored BaseBoard as it is, skipping the
            // schema and height handling below.
            if (areaProperties.TilingType == TilingTypes.Wallboard)
                return areaProperties.BaseBoard;

            // Floor, Main and Accent pick the matching tile from the composition; any other tiling
            // type leaves tile null.
            Tile tile = null;
            if (areaProperties.TilingType == TilingTypes.Floor)
                tile = composition.FloorTile;
            else if (areaProperties.TilingType == TilingTypes.Main)
                tile = composition.MainTile;
            else if (areaProperties.TilingType == TilingTypes.Accent)
                tile = composition.AccentTile;

            if (tile == null)
                return null;

            double fillHeight = areaProperties.RegionHeight;

            Get.JointSelector.CreateJointSettings();
            TilingSchema schema = Get.OperationManager.Execute("TilingSchema TilingFunctionality::LoadAutopattern(Tile tile)", tile) as TilingSchema;
            if (schema == null)
                schema = new SimpleSchema(tile);
            WallTileBoard wallboard = new WallTileBoard
            {
                Orientation = WallBoardOrientation.Wall
            };
            // The fill height comes from the current room, or from the user's default wall height
            // when there is no current room.
            double wallHeight = Get.CurRoom == null ? Get.PritezaSettings.CurrentUserSettings.WallHeight : Get.CurRoom.Height;
            // With no region height, one tiling section covers the wall from floor to wall height.
            // Otherwise the wall is filled with material up to wall height and a tiling section
            // runs from the floor to the region height. For a room 2600 high and a region height
            // of 1200, the material reaches 2600 and the tiles reach 1200, or a tile edge there
            // when TopFitTileType is AlignFilltileEdgeAtArea.
            if (double.IsNaN(fillHeight))
            {
                wallboard.FillSection = new TilingSection(Get.JointSelector.CreateJointSettings(),
                     schema, WBSectionType.Fill)
                {
                    HeightType = WBSectionHeightType.FromFloorToAbsoluteHeight,
                    AbsoluteHeight = wallHeight,
                    TilingAlign = TilingAlignPoint.BottomRight
                };
            }
            else
            {
                // The composition's material is copied before use; if it is missing or not a
                // RegionMaterial, the default wall surface material is used.
                var wallMaterial = composition.Material?.Copy() as RegionMaterial ?? MaterialsHelper.GetDefaultWallSurfaceMaterial();

                wallboard.FillSection = new MaterialSection(wallMaterial, 0.0);
                wallboard.FillSection.HeightType = WBSectionHeightType.FromFloorToAbsoluteHeight;
                wallboard.FillSection.AbsoluteHeight = wallHeight;

                TilingSection firstSection = new TilingSection(Get.JointSelector.CreateJointSettings(),
                                                                   schema, WBSectionType.Fill);

                wallboard.Sections.Add(firstSection);
                // Uses the same RegionHeight that chose this branch, so it is not NaN here.
                firstSection.AbsoluteHeight = areaProperties.RegionHeight;
                if (areaProperties.TopFitTileType == SanitaryAreaTilingProperties.TopFitTileTypes.AlignFilltileEdgeAtArea)
                    firstSection.HeightType = WBSectionHeightType.FromFloorToTileEdge;
                else
                    firstSection.HeightType = WBSectionHeightType.FromFloorToHeight;

                firstSection.TilingAlign = TilingAlignPoint.BottomRight;
            }
            return wallboard;
        }
    }

    /// <summary>
    /// Centers regions on their surface
    /// </summary>
    internal class CenterRegionsCommand : RegionCommandBase3
    {
        /// <summary>
        /// initial selects the axis: true shifts regions horizontally, false vertically.
        /// </summary>
        private readonly List<Region> regions;
        private readonly bool initial;

        public CenterRegionsCommand(string commandName, List<Region> regions, bool initial)
            : base(commandName)
        {
            this.regions = regions;
            this.initial = initial;
        }

        protected override Command DoCommand()
        {
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            // Fill regions are skipped; every other region gets its own shift command, inserted
            // with its undo.
            foreach (Region region in regions)
            if (!region.IsFillRegion)
            {
                // Bounds come from FullArea when it exists, else from Area.
                Rectangle2D bounds = region.FullArea == null ? region.Area.GetBounds() : region.FullArea.GetBounds();
                Point2D startPoint = GetRegionCenter(region, bounds);

                // The value passed is the centre point's coordinate minus half the region's
                // extent: with a centre X of 1500 and a width of 600, the horizontal shift
                // receives 1200.
                if (initial)
                    command.Insert(new HorizontalShiftCommand("!", startPoint.X - bounds.Width / 2.0, region, false, ViewModes.Normal).InvokeWithUndo(true));
                else
                    command.Insert(new VerticalShiftCommand("!", startPoint.Y - bounds.Height / 2.0, region).InvokeWithUndo(true));
            }

            return command;
        }

        /// <summary>
        /// Starts from the bottom centre of the region bounds and asks FaceShell for a centred
        /// point on the main region's area. The first argument is twice the larger side of that
        /// area plus 5000; a 3000 by 2500 area gives 11000.
        /// </summary>
        private Point2D GetRegionCenter(Region region, Rectangle2D bounds)
        {
            Point2D startPoint = new Point2D(bounds.CenterX, bounds.MinY);
            Area wallArea = region.Surface.MainRegion.Area;
            return FaceShell.GetCenterRegionPoint(Math.Max(wallArea.GetBounds().Width, wallArea.GetBounds().Height) *2 + 5000, wallArea, bounds.Width, startPoint, initial);
        }
    }

    /// <summary>
    /// Replaces a region's full area and returns a command holding the old area, so running that
    /// command swaps it back.
    /// </summary>
    sealed class SetRegionAreaCommand : RegionCommandBase3
    {
        public SetRegionAreaCommand(Region region, Area newArea)
            : base(string.Empty)
        {
            // Both arguments are required; a null throws at construction rather than when the
            // command runs.
            if (region == null)
                throw new ArgumentNullException(nameof(region));
            if (newArea == null)
                throw new ArgumentNullException(nameof(newArea));

            Region = region;
            NewArea = newArea;
        }

        Region Region
        {
            get;
            set;
        }
        Area NewArea
        {
            get;
            set;
        }

        protected override Command DoCommand()
        {
            // Fill regions and regions without a full area are left unchanged.
            if (Region.IsFillRegion)
                return DoNothing;
            if (Region.FullArea == null)
                return DoNothing;

            // The old area is cloned before being replaced, so the returned command keeps its own
            // copy.
            Area oldArea = Region.FullArea.Clone();
            Region.FullArea = NewArea;

            return new SetRegionAreaCommand(Region, oldArea);
        }

        /// <summary>
        /// Runs DoCommand directly and returns the command that restores the old area.
        /// </summary>
        internal Priteza.Framework.Command.Command Execute()
        {
            return DoCommand();
        }
    }

    /// <summary>
    /// Command to edit a wallboard
    /// </summary>
    class EditWallboardCommand : RegionCommandBase3
    {
        /// <summary>
        /// Replaces the board of a wallboard region, regenerates its regions and returns a command
        /// holding a clone of the old board for undo.
        /// </summary>
        public EditWallboardCommand(WallTileBoardRegion wallBoard, WallTileBoard newBoard)
            : base(CommandsStrings.EDIT_WALLBOARD)
        {
            this.WallboardRegion = wallBoard;
            this.NewBoard = newBoard;
        }

        WallTileBoardRegion WallboardRegion
        {
            get;
            set;
        }
        WallTileBoard NewBoard
        {
            get;
            set;
        }

        protected override Command DoCommand()
        {
            WallTileBoard oldBoard = WallboardRegion.WallTileBoard.Clone();
            WallboardRegion.WallTileBoard = NewBoard;
            // Regions are regenerated from the new board before the surface is invalidated for
            // RegionsStyle.
            WallboardRegion.CreateRegionsForced();
            ChangeManager.Invalidate(WallboardRegion.Surface, ChangeAspect.RegionsStyle);
            return new EditWallboardCommand(WallboardRegion, oldBoard);
        }
    }

    /// <summary>
    /// Deletes removable regions of a room: each surface's fill region and cosmetic regions whose
    /// allocation type is Generic, Niche, Rails, TilingArea or Toilet.
    /// </summary>
    class DeleteRegionsCommand : RegionCommandBase3
    {
        private Room m_room;

        public DeleteRegionsCommand(Room room)
            : base(CommandsStrings.DELETE_REGION)
        {
            Room = room;
        }
        Room Room
        {
            get { return m_room; }
            set { m_room = value; }
        }
        protected override Command DoCommand()
        {
            if (Room == null)
                return DoNothing;
            CumulativeCommand cmdRemoveRegions = new CumulativeCommand(Description);
            foreach (Surface surface in Room.AllSurfaces)
            {
                if (NeedDeleteRegion(surface.MainRegion.FillRegion))
                    cmdRemoveRegions.Add(new DeleteRegionCommand2(surface.MainRegion.FillRegion, false, false));
                // Cosmetic regions are visited from last to first; the deletes are only collected
                // here and run together by InvokeWithUndo at the end, whose result is returned.
                for (int count = surface.MainRegion.CosmeticRegions.Count - 1; count >= 0; --count)
                {
                    Region region = surface.MainRegion.CosmeticRegions[count];
                    if (NeedDeleteRegion(region))
                        cmdRemoveRegions.Add(new DeleteRegionCommand2(region, false, false));
                }
            }
            return cmdRemoveRegions.InvokeWithUndo(true);
        }
        /// <summary>
        /// VisibleRegion is checked first, then WallTileBoardRegion; a null or any other region
        /// type is kept.
        /// </summary>
        bool NeedDeleteRegion(Region region)
        {
            if (region == null)
                return false;
            VisibleRegion visibleRegion = region as VisibleRegion;
            List<RegionAllocationTypes> allowedAllocations = new List<RegionAllocationTypes>()
            {
                RegionAllocationTypes.Generic,
                RegionAllocationTypes.Niche,
                RegionAllocationTypes.Rails,
                RegionAllocationTypes.TilingArea,
                RegionAllocationTypes.Toilet
            };
            if (visibleRegion != null)
                return allowedAllocations.Contains(visibleRegion.AllocationType);
            WallTileBoardRegion wallRegion = region as WallTileBoardRegion;
            return wallRegion != null && allowedAllocations.Contains(wallRegion.AllocationType);
        }
    }

    /// <summary>
    /// Converts region to technical region
    /// </summary>
    class ConvertToTechnicalCommand : RegionCommandBase3
    {
        /// <summary>
        /// Replaces a visible region with a technical region of the given type covering the same
        /// area.
        /// </summary>
        public ConvertToTechnicalCommand(VisibleRegion region, TechnicalRegionTypes type)
            : base(FrameworkStrings.CONVERT_TO_TECHNICAL)
        {
            this.visibleRegion = region;
            this.technicalRegionType = type;
        }

        VisibleRegion visibleRegion;
        TechnicalRegionTypes technicalRegionType;
        /// <summary>
        /// Created on the first run and kept, so a repeated run reuses the same technical region
        /// object.
        /// </summary>
        TechnicalRegion technicalRegion;

        protected override Command DoCommand()
        {
            if (visibleRegion == null)
                return DoNothing;
            MainRegion mainRegion = visibleRegion.GetMainRegion();
            if (mainRegion == null)
                return DoNothing;
            if (technicalRegion == null)
                technicalRegion = new TechnicalRegion(technicalRegionType);
            // The visible region's full area is preferred over its area and cloned, so the
            // technical region gets its own copy before the visible region is deleted.
            Area areaToSet = visibleRegion.FullArea ?? visibleRegion.Area;
            technicalRegion.FullArea = areaToSet.Clone();

            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            // The visible region is deleted with undo, and that undo result is added to the
            // returned command.
            command.Add(new DeleteRegionCommand2(visibleRegion, false, false).InvokeWithUndo(true));
            mainRegion.TechnicalRegions.Add(technicalRegion);
            // Inserted without being invoked, so running the returned command removes the
            // technical region again.
            command.Insert(new DeleteRegionCommand2(technicalRegion, false, false));
            command.Insert(new SelectRegionCommand(technicalRegion).InvokeWithUndo(true));
            ChangeManager.Invalidate(mainRegion.Surface, ChangeAspect.Geometry);
            return command;
        }
    }
    /// <summary>
    /// Changes a technical region's type and returns a command carrying the old type for undo; an
    /// unchanged type records nothing.
    /// </summary>
    class ChangeTechnicalTypeCommand : RegionCommandBase3
    {
        public ChangeTechnicalTypeCommand(TechnicalRegion region, TechnicalRegionTypes type)
            : base(FrameworkStrings.CONVERT_TO_TECHNICAL)
        {
            this.technicalRegion = region;
            this.technicalType = type;
        }

        TechnicalRegion technicalRegion;
        TechnicalRegionTypes technicalType;

        protected override Command DoCommand()
        {
            if (technicalRegion == null)
                return DoNothing;
            TechnicalRegionTypes oldTech = technicalRegion.TechnicalType;
            if (oldTech == technicalType)
                return DoNothing;
            technicalRegion.TechnicalType = technicalType;
            technicalRegion.InvalidateArea();
            ChangeManager.Invalidate(technicalRegion.Surface, ChangeAspect.Geometry);
            return new ChangeTechnicalTypeCommand(technicalRegion, oldTech);
        }
    }
}
