/*
 * Replaces a region of a surface, either its fill region or one of its cosmetic regions, with a
 * new tiled region built from a tiling schema and joint settings, and returns a command that
 * undoes the change. DoCommand builds the tiled region, swaps it in through RegionReplacer, and
 * only then places the tile grid. When the surface belongs to the room currently shown,
 * RelocateObjectsOnSurface shifts objects standing on it to the new main-tile thickness and
 * returns their earlier locations, which go into the undo command. Afterwards the surface and
 * overlapping edges are invalidated and shower sides updated. When allowed, edges are created and
 * their commands are bundled with the region undo.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ObjectShells;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using CommonClasses;
using Priteza.Framework.ModuleCommunications;

#pragma warning disable 419, 1587

namespace ApertureCommands {
    internal partial class TileRegionCommand : Command {
        // input
        protected Region TargetRegion;
        /// <summary>
        /// Schema for the new tiled region; a null schema, like a null target region, makes
        /// DoCommand return DoNothing.
        /// </summary>
        protected TilingSchema Tiling;

        // output
        protected TiledRegion TiledArea;
        /// <summary>
        /// TiledArea and FilledArea are set only once DoCommand has swapped the region in, and stay
        /// unset when it returns DoNothing.
        /// </summary>
        protected FilledRegion FilledArea;

        #region public constructors / references

        /// <summary>
        /// With no point given the start point is NaN, so the grid is placed by the BottomLeft
        /// starting point position; the angle is NaN and the joint settings null, which leads to
        /// the defaults described below.
        /// </summary>
        public TileRegionCommand(string surfaceName, Region plane, TilingSchema schema) : this(surfaceName, plane, schema, Point2D.NaN) { }
        /// <summary>
        /// The fourth argument is passed on as the start point, so a non-NaN value sets the grid's
        /// starting point directly; the angle stays NaN and the joint settings null.
        /// </summary>
        public TileRegionCommand(string surfaceName, Region plane, TilingSchema schema, Point2D jointSizeOutput) : this(surfaceName, plane, schema, double.NaN,
                                                                                                          jointSizeOutput,
                                                                                                          TiledRegion.StartingPointPosition
                                                                                                                     .BottomLeft,
                                                                                                          null) { }

        /// <summary>
        /// Lays the schema on the region. A NaN angle keeps the grid angle of a region that is
        /// tiled already (else 0); a NaN starting point places the grid by the starting point
        /// position; without joint settings the joint selector's current ones are used, with the
        /// grout of the surface.
        /// </summary>
        public TileRegionCommand(string surfaceName, Region plane, TilingSchema schema, double tileGridAngle, Point2D startPoint,
                                 TiledRegion.StartingPointPosition startingPointPosition, JointSettings jointSettings) : base(surfaceName) {
            TargetRegion = plane;
            Tiling = schema;
            this.tileGridAngle = tileGridAngle;
            this.startPoint = startPoint;
            StartingPointPosition = startingPointPosition;
            this.jointSettings = jointSettings;
            // Edge creation is on by default; callers can clear the public AutoCreate field before
            // the command runs to skip it.
            AutoCreate = true;
        }
        #endregion

        /// <summary>
        /// NaN means no angle is set here: DoCommand then keeps the angle of the replaced tiled
        /// region, or leaves the new region's own value.
        /// </summary>
        private readonly double tileGridAngle;

        /// <summary>
        /// May be null, in which case DoCommand asks the joint selector for settings and gives them
        /// the grout chosen by GetJointColor.
        /// </summary>
        private readonly JointSettings jointSettings;

        /// <summary>
        /// Replaces the region (the fill of its surface or one of its cosmetic regions) by a tiled
        /// region with the schema. Free objects standing on the surface follow the change of tile
        /// thickness, and edges are created when <see cref="AutoCreate"/> and the user settings
        /// ask for them. Undo puts the old region and the objects back; redo runs this again.
        /// </summary>
        protected override Command DoCommand() {
            Region region = TargetRegion;
            // The null-conditional lets a null region reach the guard below instead of throwing; a
            // region whose parent is not a FilledRegion also yields DoNothing.
            FilledRegion filledRegion = region?.ParentRegion as FilledRegion;
            if (region == null || Tiling == null || filledRegion == null) return DoNothing;

            // A region that is neither the parent's fill region nor listed among its cosmetic
            // regions is left alone.
            IsFillRegion = region == filledRegion.FillRegion;
            if (!IsFillRegion && filledRegion.CosmeticRegions.IndexOf(region) == -1) return DoNothing;

            Surface surface = filledRegion.Surface;
            // Null when the replaced region was not tiled; it then supplies no grid angle and
            // counts as zero tile thickness when objects are moved.
            TiledRegion oldTiledRegion = region as TiledRegion;

            // Given settings are passed through Clone before use; otherwise the selector's current
            // settings are taken and their grout set according to the kind of surface.
            JointSettings joints = jointSettings?.Clone();
            if (joints == null) {
                joints = Get.JointSelector.CreateJointSettings();
                joints.Grout = GetJointColor(surface);
            }

            TiledRegion tiledRegion = new TiledRegion(Tiling, joints);
            // Keeps the allocation type of the replaced region when it was a VisibleRegion.
            if (region is VisibleRegion visibleRegion) {
                tiledRegion.AllocationType = visibleRegion.AllocationType;
            }
            // Example: an angle of 45 is applied as is; NaN with an old tiled region at 30 keeps
            // 30; NaN on an untiled region leaves the new region's value unchanged.
            if (!double.IsNaN(tileGridAngle)) {
                tiledRegion.TileGridAngle = tileGridAngle;
            } else if (oldTiledRegion != null) {
                tiledRegion.TileGridAngle = oldTiledRegion.TileGridAngle;
            }

            // The object move below reads the new region's Area, so the swap has to come first.
            RegionReplacer.ReplaceFillRegion(region, tiledRegion, filledRegion);

            // The starting point is set once the region sits in its parent and has its area.
            if (!StartPoint.IsNaN()) {
                // An explicit start point wins over the position; with a NaN point and position
                // None the grid is not moved at all.
                tiledRegion.StartingPoint = StartPoint;
            } else if (StartingPointPosition != TiledRegion.StartingPointPosition.None) {
                // Positions are translated by GetGridPosition first, so LOWER_LEFT moves the grid
                // to BottomLeft.
                tiledRegion.MoveStartingPoint(GetGridPosition(StartingPointPosition));
            }

            // Objects are only moved for the room currently shown: by the difference between the
            // old and the new tile thickness (no tiles count as zero).
            List<Tuple<RoomObject, Point3D>> movedObjects = null;
            if (surface?.Room != null && surface.Room == Get.CurRoom) {
                // Example: replacing an untiled region with tiles 0.8 thick gives old 0 and new
                // 0.8; replacing 0.8 tiles with 1.0 ones lifts resting objects from 0.8 to 1.0.
                float oldThickness = oldTiledRegion?.TilingSchema?.MainTile == null ? 0f : oldTiledRegion.TilingSchema.MainTile.Thickness;
                float newThickness = Tiling.MainTile == null ? 0f : Tiling.MainTile.Thickness;
                // Area falls back to FullArea when null; with an empty or missing area no object
                // is moved and movedObjects stays null.
                Area area = tiledRegion.Area ?? tiledRegion.FullArea;
                if (area != null && !area.IsEmpty()) {
                    movedObjects = RelocateObjectsOnSurface(surface, area, newThickness, oldThickness);
                }
            }

            TiledArea = tiledRegion;
            FilledArea = filledRegion;

            // Invalidation covers the surface itself, edges overlapping it and, for floors, the
            // shower group sides.
            ChangeManager.Invalidate(surface, ChangeAspect.Tiling);
            InvalidateOverlappingEdges(tiledRegion);
            UpdateShowerSides(surface);

            // CreateEdges returns null when any of its conditions fails; null and an empty bundle
            // both lead to the plain region undo.
            CumulativeCommand edges = CreateEdges(surface);
            if (edges == null || edges.Commands.Count == 0) {
                // The RegionFillCommand gets the replaced and new regions, their parent and the
                // moved objects, which the undo needs to restore the old region and object
                // locations.
                return new RegionFillCommand(this, region, tiledRegion, filledRegion, movedObjects);
            }

            // The edges are undone first, then the old region comes back.
            UndoCumulativeCommand undo = new UndoCumulativeCommand(this);
            // Here the region undo gets a null command argument, as the outer
            // UndoCumulativeCommand already receives this command.
            undo.Insert(new RegionFillCommand(null, region, tiledRegion, filledRegion, movedObjects));
            undo.Insert(edges);
            return undo;
        }

        /// <summary>
        /// The side of the tiled area the grid starts from: the lower left corner, or next to the
        /// upper left or right corner; the plain positions stand for themselves.
        /// </summary>
        private static TiledRegion.StartingPointPosition GetGridPosition(TiledRegion.StartingPointPosition position) {
            // Example: NEXT_TO_UPPER_RIGHT becomes TopRight; any value without a case passes
            // through the default branch unchanged.
            switch (position) {
                case TiledRegion.StartingPointPosition.LOWER_LEFT:
                    return TiledRegion.StartingPointPosition.BottomLeft;
                case TiledRegion.StartingPointPosition.NEXT_TO_UPPER_LEFT:
                    return TiledRegion.StartingPointPosition.TopLeft;
                case TiledRegion.StartingPointPosition.NEXT_TO_UPPER_RIGHT:
                    return TiledRegion.StartingPointPosition.TopRight;
                default:
                    return position;
            }
        }

        /// <summary>
        /// Region and TilingSchema are property views of the TargetRegion and Tiling fields, so
        /// setting either changes what DoCommand reads.
        /// </summary>
        protected Region Region {
            get => TargetRegion;
            set => TargetRegion = value;
        }

        /// <summary>Schema with bricks and joints properties.</summary>
        protected TilingSchema TilingSchema {
            get => Tiling;
            set => Tiling = value;
        }

        /// <summary>
        /// True when the replaced region was the parent's fill region rather than a cosmetic one;
        /// set by DoCommand.
        /// </summary>
        private bool IsFillRegion { get; set; }

        /// <summary>Destination of initial set point.</summary>
        protected TiledRegion.StartingPointPosition StartingPointPosition { get; set; }

        /// <summary>Offset of first tile in direction x and y.</summary>
        private Point2D startPoint;

        /// <summary>
        /// <code>true</code> - edges of the surface are created or updated if it is possible and Edges option is
        /// enabled to do that.
        /// </summary>
        public bool AutoCreate;

        public bool IsDirectional;

        /// <summary>Offset of first tile in direction x and y.</summary>
        protected Point2D StartPoint {
            // Read by DoCommand; a NaN point means the grid is placed by StartingPointPosition
            // instead.
            get => startPoint;
            private set => startPoint = value;
        }

        /// <summary>
        /// Gives code of the same assembly a direct call to DoCommand, returning its undo command
        /// or DoNothing.
        /// </summary>
        internal Command ExecuteCommand() => DoCommand();

        public static void UpdateShowerSides(Surface surface) {
            // Only floor surfaces update the shower group sides of their room; null and other
            // surface types return at once.
            if (surface == null || surface.Type != SurfaceType.Floor) return;
            GroupObjectShell.UpdateShowerGroupSides(surface?.Room);
        }

        internal static void InvalidateOverlappingEdges(TiledRegion region) {
            // Any missing link from region to edge collection ends the method without changes.
            EdgeCollection edgeCollection = region?.Surface?.Room?.EdgeManager?.Edges;
            if (edgeCollection == null) return;

            bool isEdgeOverlaped = false;
            foreach (Edge edge in edgeCollection) {
                // Only edges with an overlap matter; an edge whose left or right side is the
                // region's surface has its end points, itself and the surface on its other side
                // invalidated.
                if (edge.Overlap == null) continue;

                if (edge.Left == region.Surface || edge.Right == region.Surface) {
                    ChangeManager.Invalidate(edge.Start, ChangeAspect.Tiling);
                    ChangeManager.Invalidate(edge.End, ChangeAspect.Tiling);
                    ChangeManager.Invalidate(edge, ChangeAspect.Tiling);
                    ChangeManager.Invalidate(edge.Left == region.Surface ? edge.Right : edge.Left, ChangeAspect.Tiling);

                    isEdgeOverlaped = true;
                }

                // Once set, the flag stays set for the rest of the loop, so the region's surface
                // is invalidated from that edge on.
                if (isEdgeOverlaped) {
                    ChangeManager.Invalidate(region.Surface, ChangeAspect.Tiling);
                }
            }
        }

        /// <summary>
        /// Method creates edges for filled region on given surface, if <code>CommandSettings.AutocreateEdges</code> is
        /// set to <code>true</code> and edges can be created.
        /// </summary>
        /// <param name="surface">Surface, for which are edges, which should be created.</param>
        /// <returns>Returns cumulative command with create edge commands.</returns>
        private CumulativeCommand CreateEdges(Surface surface) {
            // Each guard returns null, which DoCommand treats like no edges: edges are only made
            // on plane surfaces of the current room that can hold edges, with this command's
            // AutoCreate and the user's AutocreateEdges setting both on.
            if (!AutoCreate) return null;
            if (surface == null) return null;
            if (surface.Room != Get.CurRoom) return null;
            if (!Get.PritezaSettings.CurrentUserSettings.AutocreateEdges) return null;
            if (!EdgeDestinations.CanContainEdge(surface)) return null; // can edge be created on this surface
            if (!(surface is PlaneSurface)) return null;

            EdgeObject edgeProfileObject = null;
            EdgeTypes edgeType = Get.PritezaSettings.CurrentUserSettings.DefaultEdgeType;
            // A profile edge type with a non-negative profile id needs that profile from the edge
            // database; when it is not found no edges are created. Other edge types, or a negative
            // id, keep edgeProfileObject null.
            if (edgeType == EdgeTypes.Profile && Get.PritezaSettings.CurrentUserSettings.EdgeProfileId >= 0) {
                edgeProfileObject = Get.EdgeDBManager.GetEdgeObjectByID(Get.PritezaSettings.CurrentUserSettings.EdgeProfileId);
                if (edgeProfileObject == null) return null;
            }

            // create edges
            CumulativeCommand cmd = new CumulativeCommand("CreateEdges");
            // The complete area of the surface's main region is split into separate shapes; only
            // ShapePart pieces become candidate edges, one line per piece from GetP1 to GetP2.
            List<Shape> shapes = ShapeTools.GetSeparatedShapes(EdgeTools.GetMainRegionCompleteArea(surface.MainRegion));

            // dest keeps only the full combination: a profile meant for both walls and floors gets
            // exactly WALL | FLOOR, while a profile for only one of them, or no profile, gets
            // NONE. Example: a FLOOR-only profile yields NONE.
            EdgeProfileDestinations dest = edgeProfileObject == null ? EdgeProfileDestinations.NONE : edgeProfileObject.ProfileDestination;
            if ((dest & (EdgeProfileDestinations.WALL | EdgeProfileDestinations.FLOOR)) == (EdgeProfileDestinations.WALL | EdgeProfileDestinations.FLOOR)) {
                dest = EdgeProfileDestinations.WALL | EdgeProfileDestinations.FLOOR;
            } else {
                dest = EdgeProfileDestinations.NONE;
            }

            foreach (Shape shape in shapes) {
                if (!(shape is ShapePart segment)) continue;

                Point2D segmentP1 = segment.GetP1();
                Point2D segmentP2 = segment.GetP2();
                Line2D line = new Line2D(segmentP1, segmentP2);

                Command command = null;
                // With a profile the edge is created from it; without one the edge is mitred when
                // the default type is MITER. The command returned by InvokeWithUndo is kept unless
                // it is null or DoNothing.
                if (EdgeTools.CanCreateEdge(edgeProfileObject != null, line, surface, segmentP1, surface.Room, dest)) {
                    if (edgeProfileObject != null) {
                        command = new CreateEdgeCommand(surface, line, edgeProfileObject).InvokeWithUndo(true);
                    } else {
                        command = new CreateEdgeCommand(surface, line, edgeType == EdgeTypes.MITER, true).InvokeWithUndo(true);
                    }
                }

                if (command != null && command != Command.DoNothing) {
                    cmd.Insert(command);
                }
            }

            return cmd;
        }

        /// <summary>
        /// Vraci material, ktery se pouzije jako spary ve zdi nebo podlaze.
        /// </summary>
        /// <param name="surface">Povrch, ke kteremu se najde material.</param>
        /// <returns></returns>
        internal static Grout GetJointColor(Surface surface) {
            // A null surface gets the wall grout.
            if (surface == null)
                return Get.JointSelector.CurrentWallJointColor.Clone();

            // A surface counts as a floor when its type is Floor, when its construction belongs to
            // a ShowerDrainGroup whose connector is not a TopFaceConnector, or when its
            // construction's parent is an Aperture owned by a RoomFloor.
            bool isFloor = false;
            if (surface != null) {
                if (surface.Type == SurfaceType.Floor) {
                    isFloor = true;
                } else if (surface.Construction.Group is ShowerDrainGroup && !(surface.Construction.Group.Connector is TopFaceConnector)) {
                    isFloor = true;
                } else {
                    Aperture aperture = surface.Construction.Parent as Aperture;
                    if (aperture != null && aperture.Owner is RoomFloor) {
                        isFloor = true;
                    }
                }
            }

            // Either way the selector's current color is passed through Clone before it is
            // returned.
            if (!isFloor)
                return Get.JointSelector.CurrentWallJointColor.Clone();

            return Get.JointSelector.CurrentFloorJointColor.Clone();
        }

        /// <summary>
        /// Updates elevation of all free objects that are close to given surface to aim elevation.
        /// </summary>
        /// <param name="surface"></param>
        /// <param name="area">Area to search in.</param>
        /// <param name="aimHeight">Elevation to aim.</param>
        /// <param name="oldHeight">Old elevation.</param>
        /// <returns>Returns list of free objects and their original locations (for undo).</returns>
        internal static List<Tuple<RoomObject, Point3D>> RelocateObjectsOnSurface(Surface surface, Area area, float aimHeight, float oldHeight) {
            // result collects each moved object with its location before the move, in move order;
            // freeObjects holds sinks already moved with their worktop so the loop skips them.
            List<Tuple<RoomObject, Point3D>> result = new List<Tuple<RoomObject, Point3D>>();
            List<RoomObject> freeObjects = new List<RoomObject>();

            // Empty result for a surface without a room, a non-plane surface or an additional
            // face.
            if (surface.Room == null) return result;
            if (!(surface is PlaneSurface)) return result;
            if (surface.Face.Type == ConstructionFaceType.Additional) return result;

            // areaBounds is the area's 2D box; min and max are its lower and upper corners on the
            // surface in 3D, used below as height limits and as the base for new heights.
            Rectangle2D areaBounds = area == null ? Rectangle2D.Empty : area.GetBounds();
            Point3D min = surface.TransformTo3D(new Point2D(areaBounds.MinX, areaBounds.MinY));
            Point3D max = surface.TransformTo3D(new Point2D(areaBounds.MaxX, areaBounds.MaxY));

            // tolerance is both the least thickness change that moves anything and a slack in
            // height checks; margin trims the area's range on side faces. Example: old 0.8 and new
            // 0.85 differ by 0.05, so nothing moves and the list is empty.
            const double tolerance = 0.1;
            const double margin = 3.0;
            if (Math.Abs(aimHeight - oldHeight) > tolerance) {
                foreach (RoomObject freeObject in surface.Room.RoomObjects) {
                    if (freeObjects.Contains(freeObject)) continue;
                    // Shower drain group objects are skipped on floors and otherwise move only
                    // when they are wall-mounted drains attached to this surface's construction.
                    if (freeObject.Group is ShowerDrainGroup) {
                        if (surface.Type == SurfaceType.Floor || freeObject.SanitaryObject == null ||
                            !ShowerDrainGroupProperties.IsWallMountedDrain(freeObject.SanitaryObject)
                            || freeObject.Connector?.Parent != surface.Construction) continue;
                    }

                    bool isHorizontal = false;
                    // surfaceZ is the Z part of the plane normal: about 1 for an upward normal,
                    // about -1 for a downward one; both count as horizontal.
                    double surfaceZ = ((PlaneSurface)surface).GlobalPlane.Normal * Vector3D.OrtZ;
                    isHorizontal = Math.Abs(surfaceZ - 1.0) < 0.01 || Math.Abs(surfaceZ + 1.0) < 0.01;

                    // On non-horizontal side faces an object must reach into the area's height
                    // range by more than margin. Example: area Z from 0 to 100; an object at Z 98
                    // gives 101 >= 100 and is skipped, one at Z 10 with height 5 gives 12 > 0 and
                    // is kept.
                    if ((surface.Face.Type & ConstructionFaceType.Side) == ConstructionFaceType.Side && area != null && !isHorizontal) {
                        if (freeObject.GlobalConnector.Location.Z + margin >= max.Z) continue;
                        if (freeObject.GlobalConnector.Location.Z + freeObject.Height - margin <= min.Z) continue;

                        // Objects with IDM data are also checked sideways: their projected
                        // connector must lie more than margin inside the area's X range.
                        if (freeObject.SanitaryObject?.GetIDMObjectData() != null) {
                            Point2D objectCenter2D = surface.Project(freeObject.GlobalConnector.Location);
                            if (objectCenter2D.X + margin >= areaBounds.MaxX || objectCenter2D.X + freeObject.Width - margin <= areaBounds.MinX)
                                continue;
                        }
                    }

                    // Objects on a free connector of this construction move only when the
                    // connector's Z axis matches the surface normal.
                    if (freeObject.Connector is FreeObjectConnector freeConnector) {
                        if (freeConnector.ParentObject == surface.Construction) {
                            PlaneSurface surface2 = (PlaneSurface)surface;
                            if (surface2.GlobalPlane.Normal.Equals(freeConnector.OrtZ, 0.001)) {
                                // Upward surface: an object resting on the old tiles is set to
                                // min.Z plus the new thickness. Example: old 1, new 2, object 1.2
                                // above min.Z gives |0.2| < 1, so it moves to min.Z + 2; an object
                                // 5 above stays.
                                if (surface2.GlobalPlane.Normal.Equals(Vector3D.OrtZ, 0.01)) {

                                    double height = freeObject.Location.Z - min.Z;

                                    if (height - tolerance < oldHeight || Math.Abs(height - oldHeight) < 1) {
                                        Point3D oldLocation = freeObject.Location;
                                        result.Add(new Tuple<RoomObject, Point3D>(freeObject, oldLocation));
                                        freeObject.Location = new Point3D(oldLocation.X, oldLocation.Y, min.Z + aimHeight);
                                        ChangeManager.Invalidate(freeObject, ChangeAspect.Location);
                                    }
                                } else {
                                    // Other surfaces need a normal lying in the XY plane, that is,
                                    // one whose XY projection has unit length.
                                    Vector2D projection2D = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY).Project(surface2.GlobalPlane.Normal);
                                    if (projection2D.IsNaN() || projection2D.IsZero() || Math.Abs(projection2D.Length() - 1.0) > 0.001) continue;

                                    // The connector is dropped onto the surface; the foot point
                                    // must fall inside the area bounds, the object must be in
                                    // front of the surface or within 1 of it, and its distance
                                    // must be within 1 of the old thickness.
                                    Point2D pt2D = surface.Project(freeObject.GlobalConnector.Location);
                                    if (!areaBounds.Contains(pt2D)) continue;
                                    Point3D realPt3D = surface.TransformTo3D(pt2D);
                                    double distParent = freeObject.GlobalConnector.Location.Distance(realPt3D);

                                    if (new Vector3D(realPt3D, freeObject.GlobalConnector.Location) * surface2.GlobalPlane.Normal <= 0 && distParent >= 1) continue;
                                    if (Math.Abs(distParent - oldHeight) >= 1) continue;

                                    Point3D oldLocation = freeObject.Location;
                                    result.Add(new Tuple<RoomObject, Point3D>(freeObject, oldLocation));
                                    // The new location is the foot point plus the new thickness
                                    // along the normal, turned into the object's Location through
                                    // the inverse local connector matrix.
                                    Point3D aimLocation3D = realPt3D + aimHeight * surface2.GlobalPlane.Normal;
                                    freeObject.Location = freeObject.LocalConnectorMatrix.Inverse.Transform(aimLocation3D);
                                    ChangeManager.Invalidate(freeObject, ChangeAspect.Location);
                                }
                            }
                        }
                    } else if (freeObject.Connector is SideFaceConnector sideConnector) {
                        // Bottom faces: objects whose ground shape center lies inside the area
                        // move when the connector, or for connectors below zero the object's top,
                        // is level with the old thickness within the same slack.
                        if (surface.Face.Type == ConstructionFaceType.Bottom) { // vyska z podlahy
                            Area bounds2D = freeObject.GetShapeOnGround();
                            if (bounds2D != null && areaBounds.Contains(bounds2D.GetBounds().Center)) {
                                double roomHeight = Math.Abs(freeObject.GlobalConnector.Location.Z - min.Z);
                                // objectHeight is -1 when the connector is at zero or above, which
                                // keeps the third condition false.
                                double objectHeight = freeObject.GlobalConnector.Location.Z < 0 ? Math.Abs(freeObject.GlobalConnector.Location.Z + freeObject.Height - min.Z) : -1;

                                if (roomHeight - tolerance < oldHeight || Math.Abs(roomHeight - oldHeight) < 1 ||
                                    // objekty, ktere jsou nad ukonckou, nebo zapusteny cely pod ukonckou
                                    (objectHeight >= 0 && (objectHeight - tolerance < oldHeight || Math.Abs(objectHeight - oldHeight) < 1))) {
                                    Point3D oldLocation = freeObject.Location;
                                    result.Add(new Tuple<RoomObject, Point3D>(freeObject, oldLocation));

                                    // The new Z comes from the level min.Z plus the new thickness
                                    // through the inverse local connector matrix; an object
                                    // counted by its top is instead shifted by the thickness
                                    // change. Example: min.Z 0, old 1, new 2, connector at -5,
                                    // height 6.5: objectHeight 1.5 is within 1 of old, so Z
                                    // becomes -5 + 2 - 1 = -4.
                                    double newZLocation = freeObject.LocalConnectorMatrix.Inverse.Transform(new Point3D(0,0, min.Z + aimHeight)).Z;
                                    if (objectHeight >= 0) { // vyska z podlahy je menší než skryta
                                        newZLocation = freeObject.GlobalConnector.Location.Z + aimHeight - oldHeight;
                                    }

                                    freeObject.Location = new Point3D(oldLocation.X, oldLocation.Y, newZLocation);
                                    ChangeManager.Invalidate(freeObject, ChangeAspect.Location);
                                }
                            }
                        } else if (Math.Abs(surfaceZ + 1.0) < 0.01) { // objekty na podlaze
                            Area bounds = freeObject.GetShapeOnGround();
                            if (bounds != null) {
                                Point2D center2d = bounds.GetBounds().Center;
                                Point2D surface2dCenter = surface.Project(new Point3D(center2d, 0));
                                if (areaBounds.Contains(surface2dCenter)) {
                                    double height = Math.Abs(freeObject.GlobalConnector.Location.Z + freeObject.Height - min.Z);
                                    if (height - tolerance < oldHeight || Math.Abs(height - oldHeight) < 1) {
                                        Point3D oldLocation = freeObject.Location;
                                        result.Add(new Tuple<RoomObject, Point3D>(freeObject, oldLocation));
                                        Point3D newLocation = freeObject.LocalConnectorMatrix.Inverse.Transform(new Point3D(0,0 ,min.Z - (aimHeight) - freeObject.Height));
                                        freeObject.Location = new Point3D (oldLocation.X, oldLocation.Y, newLocation.Z);
                                        ChangeManager.Invalidate(freeObject, ChangeAspect.Location);
                                    }
                                }
                            }
                        } else if (!double.IsNaN(freeObject.Angle) && Math.Abs(freeObject.Angle) <= 1) {
                            double y = freeObject.Location.Y;
                            double relativeHeight = 0;
                            double height = freeObject.GetDefaultWallDistance();

                            if (sideConnector.Face?.Surface == surface) {
                                // Objects on this surface get a relativeHeight only when y or y +
                                // height is negative, and windows are never moved; others keep
                                // relativeHeight 0.
                                if (y < 0 || y + height < 0) {
                                    SanitaryObjectType type = freeObject.SanitaryObject?.GetObjectType();
                                    if (type?.SubCategory?.Category != null && type.SubCategory.Category.Type == SanitaryCategoryTypes.WALL_WINDOW) {
                                        // okna se nemeni
                                        continue;
                                    }
                                    relativeHeight = y - oldHeight;
                                }
                            } else if (sideConnector.Face?.Surface != surface) { // grupy pod okny mohou byt i vzdalene od steny max 20cm (mereno na ose X)
                                // Objects on another face must be in a group; the middle of their
                                // front edge is projected onto the line of this surface's face.
                                if (freeObject.Group == null) continue;
                                Point2D center2D = freeObject.GetMatrix2D().Transform(new Point2D(freeObject.Width / 2.0, 0));

                                Line2D surfaceLine2D = new Line2D(surface.Face.GlobalStartPoint, surface.Face.GlobalEndPoint);
                                Point2D projection = surfaceLine2D.GetProjection(center2D);
                                double distParent = projection.Distance(center2D);

                                // A negative dot product means the projection lies strictly
                                // between the face's end points: the object must then be nearer
                                // than old thickness + 1, and that distance replaces y. Outside
                                // the segment it must be at most 20 away and keeps its own y.
                                if (new Vector2D(surface.Face.GlobalStartPoint, projection) * new Vector2D(surface.Face.GlobalEndPoint, projection) < 0) {
                                    if (distParent >= oldHeight + 1) continue;
                                    y = distParent;
                                    relativeHeight = freeObject.Location.Y - distParent;
                                } else {
                                    if (distParent > 20) continue; // skupiny jsou max 20 cm od steny
                                }
                            }

                            // Objects whose y minus wall distance is at least tolerance above the
                            // old thickness and also at least 1 away from it stay put. Example:
                            // old 1, y 0.5, wall distance 0 gives 0.4 < 1, so the object moves; y
                            // 4 stays.
                            if (y - height - tolerance >= oldHeight && Math.Abs(y - height - oldHeight) >= 1) continue;

                            Point3D oldLocation = freeObject.Location;
                            // On non-horizontal surfaces an IDM object on this surface must have
                            // its center, or failing that a point at most 30 up its height, inside
                            // the area.
                            if (!isHorizontal) {
                                if (sideConnector.Face?.Surface == surface) {
                                    if (freeObject.SanitaryObject?.GetIDMObjectData() != null) { // pouze pokud je objekt IDM
                                        Vector2D ortX2D = Vector2D.OrtX.Rotate(freeObject.GlobalConnector.RotationZ * Math.PI / 180);
                                        Vector3D center3D = freeObject.Width / 2 * new Vector3D(ortX2D, 0);
                                        Vector3D heightCenter3D = (freeObject.Height / 2) * Vector3D.OrtZ;

                                        Point2D center2D = surface.Project(freeObject.GlobalConnector.Location + center3D + heightCenter3D);
                                        if (area != null && !area.Contains(center2D)) {
                                            center2D = surface.Project(freeObject.GlobalConnector.Location + center3D + Math.Min(30, freeObject.Height / 2) * Vector3D.OrtZ);
                                            if (!area.Contains(center2D))
                                                continue;
                                        }
                                    }
                                }
                            }

                            result.Add(new Tuple<RoomObject, Point3D>(freeObject, oldLocation));
                            // Only the Y coordinate changes: it becomes the new thickness plus
                            // relativeHeight.
                            freeObject.Location = new Point3D(oldLocation.X, aimHeight + relativeHeight, oldLocation.Z);

                            // A worktop in a group drags its sink along by the same Y change; the
                            // sink's old location is recorded and it goes into freeObjects so the
                            // loop does not move it again.
                            if (freeObject.Group != null) {
                                IDMObject dataObject = freeObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                                if (dataObject != null && dataObject.BaseType == IDMTypeKeys.Worktop && dataObject.Parent != null) {
                                    IDMWorktopObject worktop = dataObject as IDMWorktopObject;
                                    if (worktop != null && worktop.SinkObject != null && freeObject.Room != null) {
                                        RoomObject sinkRoomObject = CabinetPlacementBase.FindMatchingRoomObject(freeObject.Group, worktop.SinkObject);
                                        if (sinkRoomObject != null) {
                                            freeObjects.Add(sinkRoomObject);
                                            result.Add(new Tuple<RoomObject, Point3D>(sinkRoomObject, sinkRoomObject.Location));
                                            sinkRoomObject.Location = new Point3D(sinkRoomObject.Location.X, sinkRoomObject.Location.Y + freeObject.Location.Y - oldLocation.Y, sinkRoomObject.Location.Z);
                                            ChangeManager.Invalidate(sinkRoomObject, ChangeAspect.Location);
                                        }
                                    }
                                }
                            }

                            ChangeManager.Invalidate(freeObject, ChangeAspect.Location);
                        }
                    }
                }
            }

            // DoCommand passes this list to RegionFillCommand, so undo can put each object back at
            // its recorded location.
            return result;
        }
    }
}
