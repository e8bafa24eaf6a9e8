/*
 * Moves the tiling starting point of tiled regions and rotates single decoration tiles, each as an
 * undoable command. StartingPointCommand either shifts the point by a vector or snaps it to a
 * named position. It works on one region or, in the entire-surface variant, on the selected region
 * and then on every other tiled region of its surface by the same shift. On floors it also shifts
 * the regions of shower drain groups in the room whose main tile matches, using nested
 * StartingPointCommands collected into a cumulative command. TileRotationCommand adds an angle to
 * the decoration tile under a point or in a given tile region and returns the opposite rotation as
 * its inverse.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiling.Decoration;

using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// The constructor used decides the mode, whether the whole surface moves, and which region is
    /// targeted.
    /// </summary>
    class StartingPointCommand : Command
    {
        /// <summary>
        /// Set only by the last constructor; when set, it overrides the other target in the
        /// single-region path.
        /// </summary>
        Region region;
        readonly StartingPointMode mode;
        /// <summary>
        /// In Offset mode, the shift vector; after a Position move the entire-surface path
        /// overwrites it with the measured shift.
        /// </summary>
        Vector2D newStartingPoint;
        readonly TiledRegion.StartingPointPosition startingPointPosition;
        /// <summary>
        /// Target given to a constructor, or filled with the current region on the first
        /// single-region run.
        /// </summary>
        Region tiledRegion;
        private readonly bool isEntireSurfaceMove;

        public StartingPointCommand(string description, TiledRegion.StartingPointPosition position,
            bool isEntireSurfaceMove) : base(description)
        {
            this.mode = StartingPointMode.Position;
            this.startingPointPosition = position;
            this.isEntireSurfaceMove = isEntireSurfaceMove;
        }

        public StartingPointCommand(string description, TiledRegion region, TiledRegion.StartingPointPosition position):
            base(description)
        {
            this.mode = StartingPointMode.Position;
            this.startingPointPosition = position;
            this.tiledRegion = region;
            this.isEntireSurfaceMove = false;
        }

        public StartingPointCommand(string description, TiledRegion region, Vector2D shift, bool isEntireSurfaceMove) : base(description)
        {
            this.mode = StartingPointMode.Offset;
            this.newStartingPoint = shift;
            this.tiledRegion = region;
            this.isEntireSurfaceMove = isEntireSurfaceMove;
        }

        public StartingPointCommand(string description, Vector2D shift, bool isEntireSurfaceMove, TiledRegion region = null) : base(description)
        {
            this.mode = StartingPointMode.Offset;
            this.newStartingPoint = shift;
            this.isEntireSurfaceMove = isEntireSurfaceMove;
            this.tiledRegion = region;
        }

        /// <summary>
        /// Used for shower group shifts. It leaves mode at its default value, Offset, the first
        /// enum member, so newStartingPoint is applied as a shift.
        /// </summary>
        public StartingPointCommand(string description, Region region, Vector2D newStartingPoint):
            base(description)
        {
            this.isEntireSurfaceMove = false;
            this.region = region;
            this.newStartingPoint = newStartingPoint;
        }

        protected override Command DoCommand()
        {
            if (isEntireSurfaceMove == false)
            {
                return PerformMoveForSingleRegion();
            }
            else
            {
                return PerformMoveForEntireSurface();
            }
        }
        /// <summary>
        /// Applies the mode to one region and returns its inverse, a SetStartingPointCommand with
        /// the point recorded before the move. When getStartingPoint is true, only the horizontal
        /// part of the change is kept.
        /// </summary>
        private Command ExecuteFor(TiledRegion region, StartingPointMode mode, bool getStartingPoint)
        {
            if (region == null)
            {
                return Command.DoNothing;
            }

            Point2D oldStartingPoint = region.StartingPoint;
            switch (mode)
            {
                case StartingPointMode.Offset:
                    {
                        UpdateRegionStartingPoint(region, newStartingPoint, getStartingPoint);
                        break;
                    }
                case StartingPointMode.Position:
                    {
                        UpdateRegionStartingPoint(region, startingPointPosition, getStartingPoint);
                        break;
                    }
                default:
                    break;
            }
            
            // A parent WallTileBoardRegion, if there is one, is given the moved region through its
            // MoveStartingPoint.
            WallTileBoardRegion wallBoardRegion = region.GetParentOfType<WallTileBoardRegion>();
            if (wallBoardRegion != null)
            {
                wallBoardRegion.MoveStartingPoint(region);
            }
            ChangeManager.Invalidate(region.Surface, ChangeAspect.StartingPoint);
            return new SetStartingPointCommand(this, region, oldStartingPoint);
        }

        /// <summary>
        /// Target order: the region field if set, otherwise the stored tiledRegion, otherwise the
        /// current region, which is then stored.
        /// </summary>
        private Command PerformMoveForSingleRegion()
        {
            Region selectedRegion = this.tiledRegion;
            if (selectedRegion == null)
            {
                selectedRegion = RegionCommands.CurrentRegion;
                this.tiledRegion = selectedRegion;
            }

            if (region != null)
            {
                selectedRegion = region;
            }

            TiledRegion tiledRegion = selectedRegion as TiledRegion;
            if (tiledRegion == null)
            {
                return Command.DoNothing;
            }

            Point2D oldStartingPoint = tiledRegion.StartingPoint;
            Command result = ExecuteFor(tiledRegion, mode, false);

            // Shower groups are shifted only after a real move on a floor that belongs to a room,
            // and only when the user setting MoveEntireSurfaceStartingPoint is on.
            if (result != Command.DoNothing)
            {
                if (tiledRegion.Surface.Type == SurfaceType.Floor && Get.PritezaSettings.CurrentUserSettings.MoveEntireSurfaceStartingPoint && tiledRegion.Surface.Room != null)
                {
                    // The old point is taken into 3D room coordinates so that the room-level
                    // ExecuteFor can measure the move against it.
                    var point = tiledRegion.Surface.TransformTo3D(oldStartingPoint);
                    var relatedObjects = ExecuteFor(tiledRegion.Surface.Room, point, tiledRegion);

                    // The region move has already run and the shower shifts run through
                    // InvokeWithUndo; wrapping both lets one undo revert them together. With no
                    // shower shifts, only the region's own inverse is returned.
                    if (relatedObjects.Commands.Count > 0)
                    {
                        var roomShifts = new UndoCumulativeCommand(this);
                        roomShifts.Add(result);
                        roomShifts.Add(relatedObjects.InvokeWithUndo(true));

                        return roomShifts;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Always acts on the current selection and ignores any region given to a constructor; the
        /// selection must be a tiled region with a parent, on one of the listed surface types.
        /// </summary>
        private Command PerformMoveForEntireSurface()
        {
            Region selectionedRegion = RegionCommands.CurrentRegion;
            if (selectionedRegion == null)
            {
                return Command.DoNothing;
            }
            if (!(selectionedRegion is TiledRegion))
            {
                return Command.DoNothing;
            }
            TiledRegion selectionedTiledRegion = (TiledRegion)selectionedRegion;
            if (selectionedTiledRegion.ParentRegion == null)
            {
                return Command.DoNothing;
            }

            if (selectionedTiledRegion.Surface.Type != SurfaceType.Floor &&
                selectionedTiledRegion.Surface.Type != SurfaceType.Ceiling &&
                selectionedTiledRegion.Surface.Type != SurfaceType.Backsplash &&
                selectionedTiledRegion.Surface.Type != SurfaceType.ShowerCeiling && 
                selectionedTiledRegion.Surface.Type != SurfaceType.Wall &&
                selectionedTiledRegion.Surface.Type != SurfaceType.WaterContainer &&
                selectionedTiledRegion.Surface.Type != SurfaceType.OrthogonalWall &&
                selectionedTiledRegion.Surface.Type != SurfaceType.WaterContainer)
            {
                return Command.DoNothing;
            }

            UndoCumulativeCommand result = new UndoCumulativeCommand(this);
            var oldStartingPoint = selectionedTiledRegion.StartingPoint;

            // The selected region moves first so its actual shift can be measured.
            result.Insert(ExecuteFor(selectionedTiledRegion, mode, false));

            // After a Position move, the shift is taken from the point before to the point after.
            // For example, (10, 20) moved to (15, 20) gives (5, 0), and every other region below
            // is offset by it.
            if (mode != StartingPointMode.Offset)
            {
                newStartingPoint = new Vector2D(oldStartingPoint, selectionedTiledRegion.StartingPoint);
            }

            foreach (Region region in selectionedTiledRegion.Surface.MainRegion.RegionsInHiererhy)
            {
                if (region != selectionedRegion)
                {
                    TiledRegion tiledRegion = region as TiledRegion;
                    if (tiledRegion != null && tiledRegion.Surface != null)
                    {
                        // Regions whose parent is a FreeBorderRegion but not a StraightBorder keep
                        // their starting point.
                        if (!(tiledRegion.ParentRegion is StraightBorder) && tiledRegion.ParentRegion is FreeBorderRegion)
                        {
                            continue;
                        }                                   
                        // When the selected region's parent is a WallTileBoardRegion, the other
                        // regions take only the X part of the shift, so (5, 3) becomes (5, 0).
                        bool getStartingPoint = selectionedRegion.ParentRegion is WallTileBoardRegion;
                        result.Insert(ExecuteFor(tiledRegion, StartingPointMode.Offset, getStartingPoint));
                    }   
                }
            }

            // On a floor with a room, shower groups are shifted here without the user setting
            // checked by the single-region path.
            if (selectionedTiledRegion.Surface.Type == SurfaceType.Floor)
            {
                if (selectionedTiledRegion.Surface.Room != null)
                {
                    var point = selectionedTiledRegion.Surface.TransformTo3D(oldStartingPoint);
                    var relatedObjects = ExecuteFor(selectionedTiledRegion.Surface.Room, point, selectionedTiledRegion);
                    if (relatedObjects.Commands.Count > 0)
                    {
                            result.Add(relatedObjects.InvokeWithUndo(true));
                    }
                }
            }
            ChangeManager.Invalidate(selectionedTiledRegion.Surface, ChangeAspect.StartingPoint);
            return result;
        }

        /// <summary>
        /// Snaps to the named position; with getStartingPoint, the Y from before the snap is put
        /// back, so only X changes.
        /// </summary>
        private static void UpdateRegionStartingPoint(TiledRegion region, TiledRegion.StartingPointPosition position, bool getStartingPoint)
        {
            var originalY = region.StartingPoint.Y;
            region.MoveStartingPoint(position);
            if (getStartingPoint == true)
            {
                region.StartingPoint = new Point2D(region.StartingPoint.X, originalY);
            }
        }

        /// <summary>
        /// Adds the whole shift, or only its X part when getStartingPoint is true.
        /// </summary>
        private static void UpdateRegionStartingPoint(TiledRegion region, Vector2D shift, bool getStartingPoint)
        {
            region.StartingPoint += getStartingPoint ? new Vector2D(shift.X, 0) : shift;
        }

        /// <summary>
        /// Builds, without running them, StartingPointCommands for the tiled regions of every
        /// shower drain group surface in the room whose main tile has the same TileID as the
        /// starting region's. endPoint is the old point in 3D; its XY and the new starting point
        /// give the move vector.
        /// </summary>
        private CumulativeCommand ExecuteFor(Room room, Point3D endPoint, TiledRegion startingRegion)
        {
            var shifts = new CumulativeCommand("Move shower groups starting point");
            var startingPoint = startingRegion.StartingPoint;
            var showerVector = new Vector2D(endPoint.ToPointXY(), startingPoint);

            foreach (var groupObject in room.GroupObjects)
            {
                var showerGroup = groupObject as ShowerDrainGroup;
                if (showerGroup == null)
                    continue;

                foreach (var surface in showerGroup.GetSurfaces())
                {
                    // The move is projected onto the line along the surface construction's X axis,
                    // so each shower surface takes only the part of the move in that direction;
                    // near-zero results are skipped.
                    var axCuttingStreigtLine = new StreightLine2D(surface.Construction.GetMatrix2D().Transform(Vector2D.OrtX));
                    var projectedShowerVector = axCuttingStreigtLine.Project(new Point2D(showerVector.X, showerVector.Y));
                    var actuallyProjectedShowerVector = new Vector2D(Point2D.Zero, projectedShowerVector);
                    if (actuallyProjectedShowerVector.Length() < 0.1) //floating point error
                        continue;

                    // Projecting the origin and the projected vector's end into the surface turns
                    // the move into a vector in the surface's own 2D space.
                    var startingPointInSurface = surface.Project(Point3D.Zero);
                    var endingShowerPoint = surface.Project(new Point3D(actuallyProjectedShowerVector.X,
                                                                       actuallyProjectedShowerVector.Y,
                                                                       0));

                    var movedVector = new Vector2D(startingPointInSurface, endingShowerPoint);
                    foreach (Region r in surface.MainRegion.RegionsInHiererhy)
                    {
                        var tiledRegion = r as TiledRegion;
                        if (tiledRegion == null)
                            continue;
                        // Regions with no main tile, or a starting region without one, cannot be
                        // compared and are left alone.
                        if (tiledRegion.TilingSchema.MainTile == null || startingRegion.TilingSchema.MainTile == null)
                            continue;
                        if(tiledRegion.TilingSchema.MainTile.TileID== startingRegion.TilingSchema.MainTile.TileID)
                        {
                            // The cast to Region selects the constructor that sets the region
                            // field, so each command targets that shower region in Offset mode.
                            shifts.Add(new StartingPointCommand(Description, (Region)tiledRegion, movedVector));
                        }
                    }
                }
            }
            return shifts;
        }

        internal Command Execute() => DoCommand();

        private enum StartingPointMode
        {
            Offset,
            Position
        }
    }

    /// <summary>
    /// Rotates a single decoration tile, found either at a mouse position in a view or from a given
    /// tile region.
    /// </summary>
    class TileRotationCommand : Command
    {
        ViewModes viewMode;
        Point2D mousePosition;
        double arcentMousePosition;
        double arcentShift;
        TileRegion tileRegion;


        public TileRotationCommand( string description, 
                                        ViewModes viewMode, 
                                        Point2D mousePosition, 
                                        double arcentMousePosition, 
                                        double arcentShift)
            :
            base( description)
        {
            this.viewMode = viewMode;
            this.mousePosition = mousePosition;
            this.arcentMousePosition = arcentMousePosition;
            this.arcentShift = arcentShift;
        }


        /// <summary>
        /// Used for the inverse, which names the tile region directly.
        /// </summary>
        public TileRotationCommand( string description, TileRegion reg, double arcentShift) : base( description)
        {
            this.tileRegion = reg;
            this.arcentShift = arcentShift; // in radians
        }


        protected override Command DoCommand()
        {
            // A given region wins; otherwise the tile region is looked up at the mouse position.
            TileRegion currentRegion= tileRegion ?? RegionHelpers.FindTileRegionAtPoint(viewMode, mousePosition, arcentMousePosition);
            if (currentRegion == null)
                return Command.DoNothing;

            double smalliest = .00001;
            // Tiles whose width and height differ by more than 0.00001 only turn by a half turn:
            // the shift becomes π with its sign kept, so π/2 on a 30 by 60 tile becomes π. Square
            // tiles keep the requested shift.
            if (Math.Abs(currentRegion.Tile.Width - currentRegion.Tile.Height) > smalliest)
                arcentShift = Math.Sign(arcentShift)* Math.PI;

            var tiledRegion = currentRegion.TiledRegion;
            foreach (DecorationTile di in tiledRegion.DecorationMap)
            {
                if (di.TileRegion == null)
                    continue;
                // The decoration entry whose area contains an interior point of the tile region is
                // rotated; only the first match changes.
                if (di.TileRegion.Area.Contains(TileDecorationCommand.FindInteriorPoint(currentRegion)))
                {
                    di.Angle += arcentShift;
                    tiledRegion.InvalidateTiles();
                    ChangeManager.Invalidate(tiledRegion.Surface, ChangeAspect.TilingSchema);
                    break;
                }
            }


            // The inverse rotates the same tile region by the opposite of the shift actually used.
            return new TileRotationCommand(Description, currentRegion,  -arcentShift);
        }
    
    }
}
