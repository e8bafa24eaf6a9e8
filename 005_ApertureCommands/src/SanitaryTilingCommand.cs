/*
 * Rebuilds the automatic wall tiling around the sanitary fixtures of one room as a single undoable
 * bundle. DoCommand deletes the room's regions, tiles behind shower drain groups, sorts fixtures
 * by sanitary subcategory and sends each one to a tiling path gated by the area types that the
 * TilingComposition enables. Those paths meet in three workers: ApplyRoomElement builds a
 * rectangle from a floor origin, width and depth and can continue onto adjoining walls;
 * ApplyMuralTiling tiles a mural the fixture stands against; ApplyForSinkRegion widens a fixture's
 * range on a wall up to obstacles and the tile grid. m_sinkRegions is filled while fixtures are
 * sorted and is read by ApplyForSinkRegion, so sorting must finish before any sink region is laid
 * out. GetShowerTilingSchema decides for each area whether a wall tile board or a tiling schema is
 * used, and every step inserts its commands into the bundle passed down from DoCommand.
 */
namespace ApertureCommands
{
    using System;
    using System.Collections.Generic;
    using DralaVan;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Architect.Connectors;
    using Priteza.Datamodel.Architect.GroupObjects;
    using Priteza.Datamodel.Architect.Murals;
    using Priteza.Datamodel.Architect.SanitaryObjects;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Tiles.Tiling;
    using Priteza.Datamodel.Tiling;
    using Priteza.Datamodel.Tiling.Boards;
    using Priteza.Framework;
    using Priteza.Framework.Command;
    using Priteza.Framework.UI;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;
    using Priteza.Geom3D;

    /// <summary>
    /// Keeps the room and composition given at construction; m_sinkRegions is per-run state that
    /// DoCommand recreates, and every private helper inserts its sub-commands into the
    /// UndoCumulativeCommand handed down from DoCommand.
    /// </summary>
    internal class SanitaryTilingCommand : RegionCommandBase3
    {
        /// <summary>
        /// Each entry holds an allocation type, the wall face, and the two ends of a fixture's
        /// range projected onto that face's line. DoCommand adds only BehindMirror entries, during
        /// classification; ApplyForSinkRegion later treats entries on the same face with a
        /// different type as obstacles that limit how far a new region may widen sideways.
        /// </summary>
        private List<Tuple<RegionAllocationTypes, ConstructionFace, Point2D, Point2D>> m_sinkRegions;

        /// <summary>
        /// A null tilingComposition throws ArgumentNullException at once, while a null room is
        /// accepted and only makes DoCommand return Command.DoNothing.
        /// </summary>
        public SanitaryTilingCommand(string name, Room room, TilingComposition tilingComposition)
            : base(name)
        {
            if (tilingComposition == null)
            {
                throw new ArgumentNullException(nameof(tilingComposition));
            }

            this.TilingComposition = tilingComposition;
            this.m_room = room;
        }

        /// <summary>
        /// Supplies the per-area SanitaryAreaTilingProperties and the tile tuple read by
        /// GetShowerTilingSchema; it is set only in the constructor.
        /// </summary>
        private TilingComposition TilingComposition { get; set; }

        private Room m_room { get; set; }

        /// <summary>
        /// Runs in a fixed order: delete existing regions, tile shower drain groups, classify
        /// fixtures, tile each fixture by category, then tile the shower receptor and tray faces
        /// together. The returned bundle carries every inserted sub-command so that one undo
        /// reverts the whole run; an absent room yields Command.DoNothing and no bundle.
        /// </summary>
        protected override Command DoCommand()
        {
            var room = this.m_room;
            if (room == null)
            {
                return Command.DoNothing;
            }

            // Recreated on each run so that ranges recorded by an earlier invocation never
            // constrain the sink regions of this one.
            this.m_sinkRegions = new List<Tuple<RegionAllocationTypes, ConstructionFace, Point2D, Point2D>>();
            // Deletion is added first, then later helpers insert into this bundle; each
            // sub-command passes through InvokeWithUndo before insertion, and later steps read
            // regions, such as room.CurrentRegion, that earlier steps created.
            var bundleCommand = new UndoCumulativeCommand(this);

            // reset tilings
            bundleCommand.Add(new DeleteRegionsCommand(room).InvokeWithUndo(true));

            // shower drains
            bool showerDrainTilesOnTheInnerSurface = false;
            // Every ShowerDrainGroup is tiled before any fixture. The flag is set for each such
            // group even when ApplyShowerDrainGroup returns early because the connector is not a
            // SideFaceConnector, and once set it stops shower cabins from being tiled later.
            foreach (GroupObject groupObject in room.GroupObjects)
            {
                if (groupObject is ShowerDrainGroup showerDrainGroup)
                {
                    this.ApplyShowerDrainGroup(bundleCommand, room, showerDrainGroup);
                    showerDrainTilesOnTheInnerSurface = true;
                }
            }

            // Filled by the dispatch loop for PlaceReceptors (outer) and DuchPlaceTrays (inner);
            // when several objects share a subcategory each assignment overwrites the previous
            // one, so only the last is passed to ApplyForShowerDrainGroup.
            Tuple<Point2D, Point2D, ConstructionFace> outerShowerInfo = null;
            Tuple<Point2D, Point2D, ConstructionFace> innerShowerInfo = null;

            // sinks
            List<RoomObject> simpleRoomObjects = new List<RoomObject>();
            // Snapshot of the room's objects, taken after the regions were deleted and the drain
            // groups tiled.
            simpleRoomObjects.AddRange(room.RoomObjects);

            List<RegionAllocationTypes> enableTilingTypes = new List<RegionAllocationTypes>();
            // Collects the region types whose properties are Enabled; the dispatch loop checks
            // this list before calling a tiling helper, and several helpers read the same
            // properties again and repeat the Enabled check.
            foreach (SanitaryAreaTilingProperties properties in this.TilingComposition.GetAreaProperties())
            {
                if (properties.Enabled)
                {
                    enableTilingTypes.Add(properties.RegionType);
                }
            }

            // Classification and tiling are split into two passes so that every BehindMirror range
            // is already in m_sinkRegions before ApplyForSinkRegion runs for any fixture, whatever
            // order the room lists its objects in.
            List<Tuple<SanitarySubCategoryTypes, RoomObject>> operationList = new List<Tuple<SanitarySubCategoryTypes, RoomObject>>();
            foreach (RoomObject roomObject in simpleRoomObjects)
            {
                // Objects with no sanitary object or no resolvable type are ignored entirely.
                if (roomObject.SanitaryObject == null)
                {
                    continue;
                }

                SanitaryObjectType objectType = roomObject.SanitaryObject.GetObjectType();
                if (objectType == null)
                {
                    continue;
                }

                SanitarySubCategoryTypes subCategory = objectType.SubCategory.Type;
                // Mirror cupboards and cupboards whose description equals
                // LOWER_CUPBOARDS_WITH_SINK_MOUNTED are both queued as MirrorCupboards. Their
                // range is recorded even when BehindMirror tiling is disabled, so it still limits
                // other sink regions on that face.
                if (subCategory == SanitarySubCategoryTypes.MirrorCupboards || objectType.Description == FrameworkStrings.LOWER_CUPBOARDS_WITH_SINK_MOUNTED)
                {
                    operationList.Add(new Tuple<SanitarySubCategoryTypes, RoomObject>(SanitarySubCategoryTypes.MirrorCupboards, roomObject));

                    // With no wall face found the object is still queued, but no range is recorded
                    // for it.
                    ConstructionFace face = FindWallFace(room, roomObject);
                    if (face != null)
                    {
                        Tuple<Point2D, Point2D> faceRange = this.GetSurfaceRange(roomObject, face, room);
                        this.m_sinkRegions.Add(new Tuple<RegionAllocationTypes, ConstructionFace, Point2D, Point2D>(RegionAllocationTypes.BehindMirror, face, faceRange.Item1, faceRange.Item2));
                    }
                }
                else if (subCategory == SanitarySubCategoryTypes.WashBasins ||
                    subCategory == SanitarySubCategoryTypes.Baths ||
                    subCategory == SanitarySubCategoryTypes.ShowerCabins ||
                    subCategory == SanitarySubCategoryTypes.PlaceReceptors ||
                    subCategory == SanitarySubCategoryTypes.DuchPlaceTrays)
                {
                    // The five listed subcategories are queued under their own type; objects of
                    // any other subcategory are skipped.
                    operationList.Add(new Tuple<SanitarySubCategoryTypes, RoomObject>(subCategory, roomObject));
                }
            }

            // Each queued object is dispatched by subcategory, and each branch first checks that
            // its region type is enabled.
            foreach (Tuple<SanitarySubCategoryTypes, RoomObject> operation in operationList)
            {
                RoomObject roomObject = operation.Item2;
                SanitarySubCategoryTypes sanitarySubCategory = operation.Item1;
                if (sanitarySubCategory == SanitarySubCategoryTypes.MirrorCupboards)
                {
                    if (enableTilingTypes.Contains(RegionAllocationTypes.BehindMirror))
                    {
                        this.ApplyOverLavatory(bundleCommand, room, roomObject);
                    }
                }
                else if (sanitarySubCategory == SanitarySubCategoryTypes.WashBasins)
                {
                    if (enableTilingTypes.Contains(RegionAllocationTypes.BehindWashbasin))
                    {
                        this.ApplyForSanitaryObject(bundleCommand, room, roomObject, RegionAllocationTypes.BehindWashbasin);
                    }
                }
                else if (sanitarySubCategory == SanitarySubCategoryTypes.Baths)
                {
                    if (enableTilingTypes.Contains(RegionAllocationTypes.BehindBath))
                    {
                        this.ApplyForSanitaryObject(bundleCommand, room, roomObject, RegionAllocationTypes.BehindBath);
                    }
                }
                else if (sanitarySubCategory == SanitarySubCategoryTypes.ShowerCabins)
                {
                    // Shower cabins use the BehindBath switch and are tiled only when no shower
                    // drain group was met and the cabin belongs to a group.
                    if (enableTilingTypes.Contains(RegionAllocationTypes.BehindBath) && showerDrainTilesOnTheInnerSurface == false && roomObject.Group != null)
                    {
                        this.ApplyForShowerCabin(bundleCommand, room, roomObject);
                    }
                }
                else if (sanitarySubCategory == SanitarySubCategoryTypes.PlaceReceptors || sanitarySubCategory == SanitarySubCategoryTypes.DuchPlaceTrays)
                {
                    if (enableTilingTypes.Contains(RegionAllocationTypes.BehindShowerCabin))
                    {
                        // Receptors and trays with no wall face are skipped; the others only
                        // record their range here and are tiled after the loop.
                        ConstructionFace face = FindWallFace(room, roomObject);
                        if (face == null)
                        {
                            continue;
                        }

                        // The range covers the object and its group's other children, projected
                        // onto the face line and ordered from the face start.
                        Tuple<Point2D, Point2D> faceRange = this.GetObjectRange(roomObject, face, room);
                        if (sanitarySubCategory == SanitarySubCategoryTypes.PlaceReceptors)
                        {
                            outerShowerInfo = new Tuple<Point2D, Point2D, ConstructionFace>(faceRange.Item1, faceRange.Item2, face);
                        }
                        else
                        {
                            innerShowerInfo = new Tuple<Point2D, Point2D, ConstructionFace>(faceRange.Item1, faceRange.Item2, face);
                        }
                    }
                }
            }

            // Called once after dispatch; it returns at once when neither a receptor nor a tray
            // was recorded.
            this.ApplyForShowerDrainGroup(bundleCommand, outerShowerInfo, innerShowerInfo);

            return bundleCommand;
        }

        /// <summary>
        /// Tiles behind a grouped shower cabin on a side wall. The width comes from the cabin's
        /// range along the wall, the depth from how far the cabin and its group members reach along
        /// the wall normal, and both feed ApplyRoomElement as a BehindBath region. Cabins not
        /// attached by a SideFaceConnector, or with no wall face found, are left alone.
        /// </summary>
        private void ApplyForShowerCabin(UndoCumulativeCommand command, Room room, RoomObject roomObject)
        {
            if (roomObject == null)
            {
                return;
            }

            if (!(roomObject.Connector is SideFaceConnector))
            {
                return;
            }

            ConstructionFace wallFace = FindWallFace(room, roomObject);
            if (wallFace == null)
            {
                return;
            }

            // The range is taken on the face found, before the face is replaced by its master, so
            // these points stay on the original face line.
            var faceRange = this.GetObjectRange(roomObject, wallFace, room);
            // A face whose main region is a slave is swapped for the master region's face; the
            // direction and normal below come from the master.
            if (!wallFace.Surface.MainRegion.IsMaster)
            {
                wallFace = wallFace.Surface.MainRegion.MasterRegion.Surface.Face;
            }

            // The normal line passes through the range start and runs along the wall normal
            // flattened to XY, so projecting element points onto it measures their offsets from
            // the wall.
            Vector2D faceDirection = wallFace.GlobalDirection;
            var surfaceNormal = wallFace.Surface.GetNormalAt(Point2D.Zero);
            var railDirection = new Vector2D(surfaceNormal.X, surfaceNormal.Y);
            var normalLine = new Line2D(faceRange.Item1, railDirection);

            var points = new List<Point2D>();
            this.AddPointsOfRoomElement(points, roomObject, normalLine);

            // Stays 0 unless the object is a bath with a group; then each group mural whose
            // connector Z is within 0.1 of 0 sets it to that mural's height, and the last such
            // mural wins.
            var objectHeight = 0d;
            if (roomObject.Group != null)
            {
                // Bath groups contribute only their murals, other groups all their children; each
                // element adds three projected points.
                if (roomObject.SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.Baths)
                {
                    foreach (RoomElement child in roomObject.Group.Murals)
                    {
                        this.AddPointsOfRoomElement(points, child, normalLine);
                        if (Math.Abs(child.GlobalConnector.Location.Z) < 0.1)
                        {
                            objectHeight = child.Height;
                        }
                    }
                }
                else
                {
                    foreach (RoomElement child in roomObject.Group.Children)
                    {
                        this.AddPointsOfRoomElement(points, child, normalLine);
                    }
                }
            }

            // After sorting, the first and last points are the extremes along the normal line and
            // length is their distance. Example: points 0 and 850 from the wall give length 850,
            // while a range of 900 along the wall gives width 900.
            this.OrderForAPoint(points, faceRange.Item1, faceDirection);

            double length = points[0].Distance(points[points.Count - 1]);
            double width = faceRange.Item1.Distance(faceRange.Item2);

            // Of this connector only its Location, the first sorted point at Z 0, is handed on as
            // the region origin.
            var connector = new DefaultConnector();
            connector.RotationZ = faceDirection.GetAngle(Vector2D.OrtX);
            connector.RotationZ *= 180.0 / Math.PI;
            connector.Location = new Point3D(points[0], 0);

            // The third argument receives the depth measured along the normal, matching
            // GetRegionHeight's second dimension.
            var regionHeight = this.GetRegionHeight(roomObject, width, length);

            this.ApplyRoomElement(command, room, wallFace, connector.Location, width, length, RegionAllocationTypes.BehindBath, regionHeight, objectHeight);
        }

        /// <summary>
        /// Takes three points in the element's local frame (its origin, Width along local X and
        /// Thickness along local Y), maps them to global XY with GlobalMatrix and appends their
        /// projections on targetLine, so each call adds exactly three points.
        /// </summary>
        private void AddPointsOfRoomElement(List<Point2D> points, RoomElement element, Line2D targetLine)
        {
            var matrix = element.GlobalMatrix;
            var lowerLeft = matrix.Transform(Point3D.Zero).ToPointXY();
            var lowerRight = matrix.Transform(Point3D.Zero + (element.Width * Vector3D.OrtX)).ToPointXY();
            var center = matrix.Transform(Point3D.Zero + (element.Thickness * Vector3D.OrtY)).ToPointXY();

            points.Add(targetLine.GetProjection(lowerLeft));
            points.Add(targetLine.GetProjection(lowerRight));
            points.Add(targetLine.GetProjection(center));
        }

        /// <summary>
        /// Tiles the wall behind a shower drain group's cut object as a BehindBath region on the
        /// connector's face, using the cut object's width and thickness as width and depth and its
        /// connector location as origin. Groups not attached by a SideFaceConnector are skipped.
        /// </summary>
        private void ApplyShowerDrainGroup(UndoCumulativeCommand command, Room room, ShowerDrainGroup showerDrainGroup)
        {
            if (showerDrainGroup == null)
            {
                return;
            }

            if (!(showerDrainGroup.Connector is SideFaceConnector sideFaceConnector))
            {
                return;
            }

            var width = showerDrainGroup.CutObject.Width;
            var thickness = showerDrainGroup.CutObject.Thickness;
            // GetRegionHeight looks for tall elements beside the cut object; its result becomes
            // maxSupportedHeight for ApplyRoomElement.
            double regionHeight = this.GetRegionHeight(showerDrainGroup, width, thickness);

            this.ApplyRoomElement(command, room, sideFaceConnector.Face, showerDrainGroup.CutObject.GlobalConnector.Location, width, thickness, RegionAllocationTypes.BehindBath, regionHeight, 0);
        }

        /// <summary>
        /// Returns the highest top Z among tall elements judged adjacent to roomElement, or 0 when
        /// none qualify or roomElement is null. Group members count first; then either room objects
        /// inside a rectangle in front of a drain group's cut object, or cupboards whose footprints
        /// sit within roomElement's ground shape. width and height are the footprint sizes of the
        /// element being tiled.
        /// </summary>
        private double GetRegionHeight(RoomElement roomElement, double width, double height)
        {
            var regionHeight = 0d;
            if (roomElement == null)
            {
                return regionHeight;
            }

            // A group member counts when it is at least 1500 tall and any of its Width or
            // Thickness is within 200 of either given dimension. Example: width 900 and member
            // Width 1000 differ by 100 < 200, so its connector Z plus Height, say 0 + 2000, raises
            // the result to 2000.
            if (roomElement.Group != null)
            {
                var factor = 200d;
                foreach (RoomElement element in roomElement.Group.Children)
                {
                    if (element.Height >= 1500)
                    {
                        if (Math.Abs(element.Width - width) < factor || Math.Abs(element.Width - height) < factor || Math.Abs(element.Thickness - width) < factor || Math.Abs(element.Thickness - height) < factor)
                        {
                            var p = element.GlobalConnector.Location;
                            regionHeight = Math.Max(p.Z + element.Height, regionHeight);
                        }
                    }
                }
            }

            // For a drain group with no cut object only the group result is returned.
            if (roomElement is ShowerDrainGroup showerDrainGroup)
            {
                if (showerDrainGroup.CutObject == null)
                {
                    return regionHeight;
                }

                var cutObjectP = showerDrainGroup.CutObject.GlobalConnector.Location;
                var cutObjectP2d = cutObjectP.ToPointXY();
                // t runs along the cut object (RotationZ converted from degrees) and n is minus
                // its normal. The rectangle starts 25 before the object along t and 2 behind it
                // along n, and spans width + 50 along t and height + 2 along n. Example: width 800
                // and height 900 give an 850 by 902 rectangle.
                var t = Vector2D.OrtX.Rotate(showerDrainGroup.CutObject.GlobalConnector.RotationZ * Math.PI / 180.0);
                var n = -t.Normal();

                var delta = 2.0;
                var p0 = cutObjectP2d - (25 * t) - (delta * n);
                var p1 = p0 + ((width + 50) * t);
                var rect = new GeneralPath();
                rect.MoveTo(p0);
                rect.LineTo(p1);
                rect.LineTo(p1 + ((height + delta) * n));
                rect.LineTo(p0 + ((height + delta) * n));
                rect.ClosePath();

                // A room object counts when it is mounted no higher than 50, is at least 1500
                // tall, is at least 500 in Width or Thickness, is not in the drain group's own
                // group, and has its connector location inside the rectangle.
                foreach (RoomObject roomObject in this.m_room.RoomObjects)
                {
                    if (roomObject.GlobalMountingHeight > 50 || roomObject.Height < 1500)
                    {
                        continue;
                    }

                    if (roomObject.Width < 500 && roomObject.Thickness < 500)
                    {
                        continue;
                    }

                    if (roomObject.Group != null && roomObject.Group == roomElement.Group)
                    {
                        continue;
                    }

                    if (rect.Contains(roomObject.GlobalConnector.Location.ToPointXY()) == false)
                    {
                        continue;
                    }

                    cutObjectP = roomObject.GlobalConnector.Location;
                    regionHeight = Math.Max(cutObjectP.Z + roomObject.Height, regionHeight);
                }
            }
            else
            {
                // For any other element the candidates are lower and tall cupboards other than
                // roomElement, mounted no higher than roomElement's top (maxZ), at least 1500
                // tall, at least 500 in one footprint size, outside roomElement's group, and whose
                // footprint bounds centre passes ApproximateContains with 100 against
                // roomElement's ground shape.
                var shape = roomElement.GetShapeOnGround();
                var maxZ = roomElement.GlobalMountingHeight + roomElement.Height;
                foreach (RoomObject roomObject in this.m_room.RoomObjects)
                {
                    if (roomObject == roomElement || roomObject.SanitaryObject == null)
                    {
                        continue;
                    }

                    var subCategory = roomObject.SanitaryObject.GetObjectSubcategory();
                    if (subCategory != SanitarySubCategoryTypes.LowerCupboards && subCategory != SanitarySubCategoryTypes.TallCupboards)
                    {
                        continue;
                    }

                    if (roomObject.GlobalMountingHeight > maxZ)
                    {
                        continue;
                    }

                    if (roomObject.Height < 1500)
                    {
                        continue;
                    }

                    if (roomObject.Width < 500 && roomObject.Thickness < 500)
                    {
                        continue;
                    }

                    if (roomObject.Group != null && roomObject.Group == roomElement.Group)
                    {
                        continue;
                    }

                    var center = roomObject.GetShapeOnGround().GetBounds().Center;
                    if (!shape.ApproximateContains(center, 100))
                    {
                        continue;
                    }

                    var cutObjectP = roomObject.GlobalConnector.Location;
                    regionHeight = Math.Max(cutObjectP.Z + roomObject.Height, regionHeight);
                }
            }

            return regionHeight;
        }

        /// <summary>
        /// Chooses what to tile with: a Board type yields info.BaseBoard and no schema; any other
        /// type picks a tile from the composition (Item3 for Square_cm, Item1 for Square_30cm,
        /// Item2 otherwise) and builds a schema for it. Both outputs end null when the board or the
        /// tile is null, and every caller stops in that case.
        /// </summary>
        private void GetShowerTilingSchema(SanitaryAreaTilingProperties info, out WallTileBoard wallTileBoard, out TilingSchema tilingSchema)
        {
            wallTileBoard = info.TilingType == TilingTypes.Board ? info.BaseBoard : null;
            tilingSchema = null;
            if (info.TilingType != TilingTypes.Board)
            {
                var tiles = this.TilingComposition.GetTiles();
                var tile = tiles.Item2;
                if (info.TilingType == TilingTypes.Square_cm)
                {
                    tile = tiles.Item3;
                }
                else if (info.TilingType == TilingTypes.Square_30cm)
                {
                    tile = tiles.Item1;
                }

                if (tile == null)
                {
                    return;
                }

                // The schema is requested from the operation manager by its signature string with
                // the tile as argument; when the result is not a TilingSchema, a SimpleSchema
                // built on the tile is used instead.
                tilingSchema = Get.OperationManager.Execute("TilingSchema TilingFunctionality::LoadAutopattern(Tile tile)", new object[] { tile }) as TilingSchema;
                if (tilingSchema == null)
                {
                    tilingSchema = new SimpleSchema(tile);
                }
            }
        }

        /// <summary>
        /// Creates a tiled region on the master surface of floatingFace, width wide from origin and
        /// up to a computed height, then, when the rule allows, continues onto the side walls
        /// meeting it with regions about length deep. It runs only when the area type is enabled
        /// and TilingRuleType has bit value 4, and stops quietly when no board or schema is
        /// available. maxSupportedHeight can only raise a DefaultTop height.
        /// </summary>
        private void ApplyRoomElement(UndoCumulativeCommand command, Room room, ConstructionFace floatingFace, Point3D origin, double width, double length, RegionAllocationTypes type, double maxSupportedHeight = 0, double defaultHeight = 0)
        {
            if (room == null || floatingFace == null)
            {
                return;
            }

            var info = this.TilingComposition.GetAreaProperties(type);
            if (info == null || !info.Enabled)
            {
                return;
            }

            // Example: TilingRuleType 6 gives 6 & 4 = 4 and continues; 2 gives 0 and returns.
            if (!(((int)info.TilingRuleType & 4) == 4))
            {
                return;
            }

            this.GetShowerTilingSchema(info, out var wallTileBoard, out var tilingSchema);

            if (wallTileBoard == null && tilingSchema == null)
            {
                return;
            }

            var faceNormal = floatingFace.GlobalDirection;
            var face = floatingFace.Surface;

            // Regions are always created on the master surface; floatingFace itself is still used
            // for its direction, end points and the mural attempt.
            var oldFace = face.MainRegion.IsMaster ? face : face.MainRegion.MasterRegion.Surface;
            // floorPoint is origin on the floor surface and later locates the neighbouring walls;
            // topPoint is origin in the wall surface's coordinates, and centerPoint is half the
            // width further along surface X.
            var floorPoint = room.Floor.Surface.Project(origin);
            var topPoint = oldFace.Project(origin);
            var centerPoint = topPoint + ((width / 2.0) * Vector2D.OrtX);
            var normal = oldFace.GetNormalAt(topPoint);
            var normal2d = new Vector2D(normal.X, normal.Y);
            normal2d.Normalize();

            // Height rules: a NaN RegionHeight means the full room height; DefaultTop raises it to
            // maxSupportedHeight when that is positive and larger; Optimize snaps it through
            // OptimizeRegionHeight with MaxSnapDistance as the allowed drop and 300 as the allowed
            // rise. Example: RegionHeight 1200 with DefaultTop and maxSupportedHeight 2000 gives
            // 2000.
            var roomHeight = info.RegionHeight;
            if (double.IsNaN(roomHeight))
            {
                roomHeight = room.Height;
            }
            else if (info.TopFitTileType == SanitaryAreaTilingProperties.TopFitTileTypes.DefaultTop)
            {
                if (maxSupportedHeight > 0 && roomHeight < maxSupportedHeight)
                {
                    roomHeight = maxSupportedHeight;
                }
            }
            else if (info.TopFitTileType == SanitaryAreaTilingProperties.TopFitTileTypes.Optimize)
            {
                roomHeight = this.OptimizeRegionHeight(oldFace, new Rectangle2D(topPoint.X, 0.0, width, roomHeight), room.Height, wallTileBoard, tilingSchema, info.MaxSnapDistance, 300);
            }

            // Only Z matters; projecting this point onto a surface gives the Y of the region's top
            // edge on that surface.
            var topPointReal = new Point3D(0, 0, roomHeight);

            Command tilingCommand = null;
            // The far end of the region on the floor, width along the face direction from
            // floorPoint; the neighbour loop looks for the next wall here.
            var xEnd = floorPoint + (width * faceNormal);
            var distanceY = 0d;

            // When ApplyMuralTiling handles the face as a mural, no plain region is created; for
            // BehindBath without floor tile the face's fill region is still repositioned by
            // MovePointForSpace.
            if (this.ApplyMuralTiling(info, floatingFace, command, roomHeight, true, centerPoint.X) == false)
            {
                var regionEnd = topPoint + (width * Vector2D.OrtX);
                var topPointMaster = oldFace.Project(new Point3D(floatingFace.GlobalStartPoint, 0));
                var tailPointMaster = oldFace.Project(new Point3D(floatingFace.GlobalEndPoint, 0));
                // Each region edge snaps to the face end when that end lies less than 50 beyond
                // it. Example: face start at X 0 and region start at X 30 differ by -30, so the
                // region starts at 0.
                var previousX2D = topPointMaster.X - topPoint.X;
                if (previousX2D < 0 && Math.Abs(previousX2D) < 50)
                {
                    topPoint = new Point2D(topPointMaster.X, topPoint.Y);
                }

                var nextX2D = tailPointMaster.X - regionEnd.X;
                if (nextX2D > 0 && nextX2D < 50)
                {
                    regionEnd = new Point2D(tailPointMaster.X, regionEnd.Y);
                }

                // When the region now spans the whole face and the master has no cosmetic regions,
                // it is widened 30 past each end; otherwise a washbasin region is widened on each
                // side by the tile thickness, which distanceY also adds to the neighbour regions
                // below.
                var applyForMaxSpace = oldFace.MainRegion.CosmeticRegions.Count == 0 && Math.Abs(topPointMaster.X - topPoint.X) < 1 && Math.Abs(tailPointMaster.X - regionEnd.X) < 1;
                if (applyForMaxSpace)
                {
                    topPoint.X -= 30;
                    regionEnd.X += 30;
                }
                else if (type == RegionAllocationTypes.BehindWashbasin)
                {
                    if (wallTileBoard != null)
                    {
                        distanceY = this.GetStandardTileDepth(wallTileBoard);
                    }
                    else if (tilingSchema != null)
                    {
                        distanceY = tilingSchema.MainTile.Thickness;
                    }

                    topPoint.X -= distanceY;
                    regionEnd.X += distanceY;
                }

                // The rectangle runs from topPoint, whose Y comes from projecting origin, up to
                // the projected region height.
                var topY = oldFace.Project(topPointReal).Y;
                regionEnd = new Point2D(regionEnd.X, topY);

                // CreateRegionCommand leaves the new region as room.CurrentRegion, which the
                // tiling commands right after it pick up, so creation has to come first.
                command.Insert(new CreateRegionCommand(new Area(new Rectangle2D(topPoint, regionEnd)), oldFace, ViewModes.SURFACE, type).InvokeWithUndo(false));

                Region roomElementRegion = null;
                if (wallTileBoard != null)
                {
                    // A board-tiled region is then found by its allocation type; a schema-tiled
                    // region is taken as room.CurrentRegion, and recess and top seam apertures
                    // overlapping its area get their sides tiled.
                    command.Insert(new WallRegionTileCommand(CommandsStrings.TILE_THE_REGION, room.CurrentRegion, wallTileBoard, type).InvokeWithUndo(true));
                    roomElementRegion = this.FindTilingRegion(oldFace, type);
                }
                else
                {
                    var currentRegion = room.CurrentRegion;
                    tilingCommand = new TileRegionCommand(CommandsStrings.TILE_THE_REGION, currentRegion, tilingSchema.Clone(), double.NaN, Point2D.NaN, TiledRegion.StartingPointPosition.LOWER_LEFT, null) { IsDirectional = false, AutoCreate = false };
                    command.Insert(tilingCommand.InvokeWithUndo(true));
                    roomElementRegion = room.CurrentRegion;
                    this.TileFaceAperturesInArea(command, oldFace.Face, currentRegion.Area, tilingSchema.Clone(), type);
                }

                // Afterwards at most one placement step runs: BehindBath regions are shifted
                // around centerPoint.X, a full-width board region in Get.CurRoom is handed to
                // TileOptimizer, or a washbasin board region in Get.CurRoom is aligned by
                // AdjustRegionX.
                if (info.RegionType == RegionAllocationTypes.BehindBath && roomElementRegion != null)
                {
                    this.MovePointForSpace(roomElementRegion, centerPoint.X);
                }
                else if (applyForMaxSpace && wallTileBoard != null && this.m_room == Get.CurRoom)
                {
                    TileOptimizer.Instance.OptimizeRegion(oldFace.MainRegion);
                }
                else if (type == RegionAllocationTypes.BehindWashbasin && roomElementRegion != null && wallTileBoard != null && this.m_room == Get.CurRoom)
                {
                    this.AdjustRegionX(roomElementRegion, oldFace);
                }
            }
            else if (info.RegionType == RegionAllocationTypes.BehindBath && info.UseFloorTile == false)
            {
                this.MovePointForSpace(floatingFace.Surface.MainRegion.FillRegion, centerPoint.X);
            }

            // Neighbour walls are tiled only when bit values 2 and 4 are both set. Example: 6 or 7
            // continues, 4 returns.
            if (!(((int)info.TilingRuleType & 6) == 6))
            {
                return;
            }

            ConstructionFace previousConstructionFace = null;
            ConstructionFace nextConstructionFace = null;
            // Candidate neighbours are side faces other than the master's own face, on
            // constructions standing no higher than Z 1, whose absolute dot product with the face
            // direction is more than 0.1 away from 1. At most one previous and one next neighbour
            // get a region.
            foreach (ConstructionFace neighbourFace in room.Faces)
            {
                if (neighbourFace == oldFace.Face)
                {
                    continue;
                }

                if (neighbourFace.Surface.GetOrientationType() != SurfaceOrientationType.Side)
                {
                    continue;
                }

                if (neighbourFace.Construction.GlobalConnector.Location.Z > 1)
                {
                    continue;
                }

                var vector = neighbourFace.GlobalDirection;
                var perpVector = -vector.Normal();

                if (Math.Abs(Math.Abs(vector * faceNormal) - 1.0) <= 0.1)
                {
                    continue;
                }

                if (previousConstructionFace == null)
                {
                    // A previous neighbour must run against the wall normal with its perpendicular
                    // along the face direction, pass within 1 of floorPoint, and have floorPoint's
                    // projection at its P2 end or strictly between its ends, where the vectors to
                    // the two ends point opposite ways.
                    if (vector * normal2d < 0 && perpVector * faceNormal > 0)
                    {
                        var neighbourLine2D = new Segment2D(neighbourFace.GlobalStartPoint, neighbourFace.GlobalEndPoint);
                        var topP = neighbourLine2D.Project(floorPoint);
                        if (topP.Distance(floorPoint) < 1)
                        {
                            if (neighbourLine2D.P2.Distance(topP) < 1 || (new Vector2D(neighbourLine2D.P1, topP) * new Vector2D(neighbourLine2D.P2, topP)) < 0)
                            {
                                var surface = neighbourFace.Surface.MainRegion.IsMaster ? neighbourFace.Surface : neighbourFace.Surface.MainRegion.MasterRegion.Surface;
                                var topYMaster = surface.Project(topPointReal).Y;
                                // The neighbour region reaches from the corner length plus
                                // distanceY toward negative surface X; when the distance left to
                                // P1 beyond length is under 301 it is added too. Example: length
                                // 600 with 200 left gives 800; with 400 left it stays 600.
                                var floorPointMaster = surface.Project(new Point3D(topP, topPoint.Y));
                                var lengthMaster = length;
                                var topP3dMaster = topP - (lengthMaster * vector);
                                var moveForwardMaster = neighbourLine2D.P1.Distance(topP3dMaster);
                                if (moveForwardMaster < 301)
                                {
                                    lengthMaster += moveForwardMaster;
                                }

                                var xEndMaster = new Point2D((floorPointMaster - ((lengthMaster + distanceY) * Vector2D.OrtX)).X, topYMaster);
                                command.Insert(new CreateRegionCommand(new Area(new Rectangle2D(floorPointMaster, xEndMaster)), surface, ViewModes.SURFACE, type).InvokeWithUndo(false));

                                Region roomElementRegion = null;
                                if (wallTileBoard != null)
                                {
                                    // The board is applied with Unknown as allocation type, and
                                    // the board region is then looked up by type on the neighbour
                                    // surface.
                                    tilingCommand = new WallRegionTileCommand(CommandsStrings.TILE_THE_REGION, room.CurrentRegion, wallTileBoard, RegionAllocationTypes.Unknown);
                                    command.Insert(tilingCommand.InvokeWithUndo(true));
                                    roomElementRegion = this.FindTilingRegion(surface, type);
                                }
                                else
                                {
                                    // Tiling starts from NEXT_TO_UPPER_LEFT on this side and from
                                    // NEXT_TO_UPPER_RIGHT on the next side.
                                    tilingCommand = new TileRegionCommand(CommandsStrings.TILE_THE_REGION, room.CurrentRegion, tilingSchema.Clone(), double.NaN, Point2D.NaN, TiledRegion.StartingPointPosition.NEXT_TO_UPPER_LEFT, null) { IsDirectional = false, AutoCreate = false };
                                    command.Insert(tilingCommand.InvokeWithUndo(true));
                                    roomElementRegion = room.CurrentRegion;
                                }

                                // Washbasin board regions are aligned by AdjustRegionX and
                                // BehindBath regions go through MovePointForSpace with NaN, both
                                // only in Get.CurRoom; schema regions then get their apertures
                                // tiled.
                                if (type == RegionAllocationTypes.BehindWashbasin && roomElementRegion != null && wallTileBoard != null && this.m_room == Get.CurRoom)
                                {
                                    this.AdjustRegionX(roomElementRegion, surface);
                                }
                                else if (type == RegionAllocationTypes.BehindBath && this.m_room == Get.CurRoom)
                                {
                                    this.MovePointForSpace(roomElementRegion, double.NaN);
                                }

                                if (roomElementRegion != null && wallTileBoard == null)
                                {
                                    this.TileFaceAperturesInArea(command, surface.Face, roomElementRegion.Area, tilingSchema.Clone(), type);
                                }

                                previousConstructionFace = neighbourFace;
                            }
                        }
                    }
                }

                if (nextConstructionFace == null)
                {
                    // The next neighbour mirrors the previous case: opposite direction tests, a
                    // looser tolerance of 10 around xEnd, the projection at P1 or strictly inside,
                    // and a region reaching toward positive surface X.
                    if (vector * normal2d > 0 && perpVector * faceNormal < 0)
                    {
                        var neighbourLine2D = new Segment2D(neighbourFace.GlobalStartPoint, neighbourFace.GlobalEndPoint);
                        var topP = neighbourLine2D.Project(xEnd);
                        if (topP.Distance(xEnd) < 10)
                        {
                            if (neighbourLine2D.P1.Distance(topP) < 1 || (new Vector2D(neighbourLine2D.P1, topP) * new Vector2D(neighbourLine2D.P2, topP)) < 0)
                            {
                                var surface = neighbourFace.Surface.MainRegion.IsMaster ? neighbourFace.Surface : neighbourFace.Surface.MainRegion.MasterRegion.Surface;
                                var topYMaster = surface.Project(topPointReal).Y;
                                var floorPointMaster = surface.Project(new Point3D(topP, topPoint.Y));
                                var lengthMaster = length;
                                var topP3dMaster = topP + (lengthMaster * vector);
                                var moveForwardMaster = neighbourLine2D.P2.Distance(topP3dMaster);
                                if (moveForwardMaster < 301)
                                {
                                    lengthMaster += moveForwardMaster;
                                }

                                var xEndMaster = new Point2D((floorPointMaster + ((lengthMaster + distanceY) * Vector2D.OrtX)).X, topYMaster);
                                command.Insert(new CreateRegionCommand(new Area(new Rectangle2D(floorPointMaster, xEndMaster)), surface, ViewModes.SURFACE, type).InvokeWithUndo(false));

                                Region roomElementRegion = null;
                                if (wallTileBoard != null)
                                {
                                    tilingCommand = new WallRegionTileCommand(CommandsStrings.TILE_THE_REGION, room.CurrentRegion, wallTileBoard, RegionAllocationTypes.Unknown);
                                    command.Insert(tilingCommand.InvokeWithUndo(true));
                                    roomElementRegion = this.FindTilingRegion(surface, type);
                                }
                                else
                                {
                                    tilingCommand = new TileRegionCommand(CommandsStrings.TILE_THE_REGION, room.CurrentRegion, tilingSchema.Clone(), double.NaN, Point2D.NaN, TiledRegion.StartingPointPosition.NEXT_TO_UPPER_RIGHT, null) { IsDirectional = false, AutoCreate = false };
                                    command.Insert(tilingCommand.InvokeWithUndo(true));
                                    roomElementRegion = room.CurrentRegion;
                                }

                                if (type == RegionAllocationTypes.BehindWashbasin && roomElementRegion != null && wallTileBoard != null && this.m_room == Get.CurRoom)
                                {
                                    this.AdjustRegionX(roomElementRegion, surface);
                                }
                                else if (type == RegionAllocationTypes.BehindBath && this.m_room == Get.CurRoom)
                                {
                                    this.MovePointForSpace(roomElementRegion, double.NaN);
                                }

                                if (roomElementRegion != null && wallTileBoard == null)
                                {
                                    this.TileFaceAperturesInArea(command, surface.Face, roomElementRegion.Area, tilingSchema.Clone(), type);
                                }

                                nextConstructionFace = neighbourFace;
                            }
                        }
                    }
                }

                // The loop ends as soon as both neighbours have been tiled.
                if (previousConstructionFace != null && nextConstructionFace != null)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the first WallTileBoardRegion of the given allocation type in the surface's
        /// region hierarchy, or null when none matches.
        /// </summary>
        private WallTileBoardRegion FindTilingRegion(Surface surface, RegionAllocationTypes type)
        {
            foreach (Region region in surface.MainRegion.RegionsInHiererhy)
            {
                if (region is WallTileBoardRegion wallTileBoardRegion)
                {
                    if (wallTileBoardRegion.AllocationType == type)
                    {
                        return wallTileBoardRegion;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Lines up the tiles of a washbasin board region with the surface's Unknown-type board
        /// region. Nothing happens for null or under-50-wide regions, non-board regions, or when
        /// either tiled sub-region is missing. The reference sub-region is taken at the reference
        /// board's centre X and the washbasin's centre Y, falling back to Y 50, and alignment uses
        /// its starting X only when both tile-with-joint widths are equal.
        /// </summary>
        private void AdjustRegionX(Region lavatory, Surface oldSurface)
        {
            if (lavatory == null || lavatory.Area == null)
            {
                return;
            }

            var bounds = lavatory.Area.GetBounds();

            if (bounds.Width < 50)
            {
                return;
            }

            if (lavatory is WallTileBoardRegion wallTileBoardRegion)
            {
                var tiledRegion = wallTileBoardRegion.GetRegionAtHeight(bounds.Center) as TiledRegion;
                if (tiledRegion == null)
                {
                    return;
                }

                var boardRegion = this.FindTilingRegion(oldSurface, RegionAllocationTypes.Unknown);
                if (boardRegion != null && boardRegion.Area != null)
                {
                    var boardBounds = boardRegion.Area.GetBounds();
                    var tileRegion = boardRegion.GetRegionAtHeight(new Point2D(boardBounds.CenterX, bounds.CenterY)) as TiledRegion;

                    if (tileRegion == null)
                    {
                        tileRegion = boardRegion.GetRegionAtHeight(new Point2D(boardBounds.CenterX, 50)) as TiledRegion;
                    }

                    if (tileRegion != null)
                    {
                        if (tileRegion.SizeOfRotatedTileWithJoints.Width == tiledRegion.SizeOfRotatedTileWithJoints.Width)
                        {
                            double length = tileRegion.SizeOfRotatedTileWithJoints.Width;
                            if (length == tiledRegion.SizeOfRotatedTileWithJoints.Width)
                            {
                                TiledRegionTools.AlignRegionsAndNeighbours(tiledRegion, length, tileRegion.StartingPoint.X, true, true, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives the main tile thickness of the board's fill section when that is a TilingSection,
        /// else of the first available TilingSection among its sections, else 0.
        /// </summary>
        private double GetStandardTileDepth(WallTileBoard wallTileBoard)
        {
            if (wallTileBoard == null)
            {
                return 0;
            }

            if (wallTileBoard.FillSection is TilingSection filledSection)
            {
                return filledSection.TilingSchema.MainTile.Thickness;
            }

            foreach (WallTileBoardSection section in wallTileBoard.Sections)
            {
                if (section.IsUnavailable)
                {
                    continue;
                }

                if (section is TilingSection tilingSection)
                {
                    return tilingSection.TilingSchema.MainTile.Thickness;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the first TiledRegion met in the sections' regions, in section order, otherwise
        /// the region's fill region when it is tiled; null when neither exists.
        /// </summary>
        private TiledRegion FindBoardTiledRegion(WallTileBoardRegion region)
        {
            if (region == null)
            {
                return null;
            }

            foreach (WallTileBoardSection boardSection in region.WallTileBoard.Sections)
            {
                foreach (Region sectionRegion in boardSection.SectionRegions)
                {
                    if (sectionRegion is TiledRegion tiledRegion)
                    {
                        return tiledRegion;
                    }
                }
            }

            return region.FillRegion as TiledRegion;
        }

        /// <summary>
        /// Aligns a wall region's tile grid with the floor tiling. The result is true when there is
        /// nothing to align (null or under-50-wide region, no tiled sub-region) or when the grid
        /// directions agree, whether or not a shift happens; it is false when the floor is not
        /// tiled, the tile size cannot be read, or the floor grid is neither parallel nor
        /// perpendicular to the wall. MovePointForSpace falls back to its own placement on false.
        /// </summary>
        private bool AlignWithFloorTiling(Region region)
        {
            if (region == null || region.Area == null)
            {
                return true;
            }

            if (region.Area.GetBounds().Width < 50)
            {
                return true;
            }

            var currentRegion = this.m_room?.Floor?.Surface?.MainRegion?.FillRegion as TiledRegion;
            if (currentRegion == null)
            {
                return false;
            }

            var isWallTileBoard = false;
            var tiledRegion = region as TiledRegion;
            if (tiledRegion == null)
            {
                tiledRegion = this.FindBoardTiledRegion(region as WallTileBoardRegion);
                isWallTileBoard = true;
            }

            if (tiledRegion == null)
            {
                return true;
            }

            // Only the tile width is read from the region; the height output is discarded.
            if (!TiledRegionTools.TryGetTileSize(tiledRegion, out var width, out var _))
            {
                return false;
            }

            var faceVector = region.Surface.Face.GlobalDirection;

            double tileGridAngle = currentRegion.TileGridAngle + currentRegion.TilingSchema.TileAngle;
            double heightStandard = currentRegion.TilingSchema.TileSize(currentRegion.JointSettings).Height;
            double widthStandard = currentRegion.TilingSchema.TileSize(currentRegion.JointSettings).Width;

            // The floor grid's width direction is compared with the wall direction: a dot product
            // under 0.01 means they cross, so the floor tile height is the run along the wall;
            // within 0.01 of 1 they are parallel and the floor tile width is used; anything else
            // leaves NaN and returns false.
            var widthVector = Vector2D.OrtX.Rotate(tileGridAngle);
            var dotProduct = Math.Abs(faceVector * widthVector);

            var regionStandardWidth = double.NaN;
            if (dotProduct < 0.01)
            {
                regionStandardWidth = heightStandard;
            }
            else if (Math.Abs(dotProduct - 1) < 0.01)
            {
                regionStandardWidth = widthStandard;
            }

            if (double.IsNaN(regionStandardWidth))
            {
                return false;
            }

            // A shift happens only when that floor run equals the wall tile width within 0.1. The
            // floor starting point projected onto the wall surface gives the X to align to; board
            // regions align their neighbours too, plain tiled regions only their own starting
            // point.
            if (Math.Abs(regionStandardWidth - width) < 0.1)
            {
                var pointInSurface = region.Surface.Project(new Point3D(currentRegion.StartingPoint, 0));

                if (isWallTileBoard == true)
                {
                    TiledRegionTools.AlignRegionsAndNeighbours(tiledRegion, width, pointInSurface.X, true, true, null);
                }
                else
                {
                    TiledRegionTools.AlignStartingPoint(tiledRegion, width, pointInSurface.X, true, true);
                }
            }

            return true;
        }

        /// <summary>
        /// Tiles behind a mirror cupboard: when BehindMirror is enabled and a wall face is found,
        /// mural tiling is tried first, and otherwise a sink region spanning the cupboard and its
        /// neighbours on that face is laid out.
        /// </summary>
        private void ApplyOverLavatory(UndoCumulativeCommand bundleCommand, Room room, RoomObject roomObject)
        {
            var typeForBehindLavatory = this.TilingComposition.GetAreaProperties(RegionAllocationTypes.BehindMirror);
            if (typeForBehindLavatory == null || typeForBehindLavatory.Enabled == false)
            {
                return;
            }

            var floatingFace = FindWallFace(room, roomObject);
            if (floatingFace == null)
            {
                return;
            }

            if (this.ApplyMuralTiling(typeForBehindLavatory, floatingFace, bundleCommand, double.NaN, true, double.NaN))
            {
                return;
            }

            var faceRange = this.GetSurfaceRange(roomObject, floatingFace, room);
            this.ApplyForSinkRegion(bundleCommand, new Tuple<Point2D, Point2D, ConstructionFace>(faceRange.Item1, faceRange.Item2, floatingFace), RegionAllocationTypes.BehindMirror);
        }

        /// <summary>
        /// Tiles a mural construction instead of a plain wall region and returns true when it did;
        /// it returns false when the rule lacks bit values 1 and 4 together, the face's
        /// construction is not a Mural, or no board or schema exists. Example: TilingRuleType 5 or
        /// 7 proceeds, 4 does not. With getSurfaceRange true, floatingFace becomes its master face
        /// while param keeps the face given.
        /// </summary>
        private bool ApplyMuralTiling(SanitaryAreaTilingProperties info, ConstructionFace floatingFace, UndoCumulativeCommand command, double supportedHeight = double.NaN, bool getSurfaceRange = true, double maxDistanceXForMaxWidth = double.NaN)
        {
            if (info == null || floatingFace == null || floatingFace.Room == null)
            {
                return false;
            }

            if (((int)info.TilingRuleType & 5) == 5)
            {
                ConstructionFace param = floatingFace;
                if (getSurfaceRange && floatingFace.Surface.MainRegion.IsMaster == false)
                {
                    floatingFace = floatingFace.Surface.MainRegion.MasterRegion.Surface.Face;
                }

                if (!(param.Construction is Mural isPiece))
                {
                    return false;
                }

                this.GetShowerTilingSchema(info, out var wallTileBoard, out var tilingSchema);
                if (wallTileBoard == null && tilingSchema == null)
                {
                    return false;
                }

                // True when the given surface is a master with slaves or is itself a slave; in
                // either case the mural's faces are tiled one by one below.
                var isMaster = (param.Surface.MainRegion.IsMaster && param.Surface.MainRegion.Slaves.Count > 0) || param.Surface.MainRegion.IsMaster == false;

                // Adaptation needs a numeric supportedHeight below the mural room's height, the
                // mural standing on the floor (mounting height under 1) and the mural as tall as
                // the room within 1. Of the callers here, only ApplyRoomElement passes a number.
                var applyAdaptation = !double.IsNaN(supportedHeight) && supportedHeight < isPiece.Room.Height && isPiece.GlobalMountingHeight < 1 && Math.Abs(isPiece.Height - floatingFace.Room.Height) < 1;

                if (isMaster || applyAdaptation)
                {
                    // self wall
                    var room = isPiece.Room;
                    foreach (ConstructionFace face in isPiece.Faces)
                    {
                        // Faces other than param are tiled only when their main region is a
                        // master; a face is skipped when one of its region's connections has a
                        // height within 50 of the face region's own height.
                        if (face != param && face.Surface.MainRegion.IsMaster == false)
                        {
                            continue;
                        }

                        if (face.Surface.MainRegion.Connections.Count > 0)
                        {
                            var regionInnerRect = (face.Surface.MainRegion.FullArea ?? face.Surface.MainRegion.Area).GetBounds();
                            var notAttachedToConnection = true;
                            foreach (Region connected in face.Surface.MainRegion.Connections)
                            {
                                if (connected.Area == null)
                                {
                                    continue;
                                }

                                var connectedBounds = connected.Area.GetBounds();
                                if (Math.Abs(regionInnerRect.Height - connectedBounds.Height) < 50)
                                {
                                    notAttachedToConnection = false;
                                    break;
                                }
                            }

                            if (notAttachedToConnection == false)
                            {
                                continue;
                            }
                        }

                        // The rectangle reaches 30 past each end of floatingFace and 50 below Y 0,
                        // up to supportedHeight. Example: length 1000 and supportedHeight 1200
                        // give (-30, -50) to (1030, 1200). It is built only for a numeric
                        // supportedHeight, which adaptation guarantees.
                        var separationX = 30d;
                        var separationZ = 50d;

                        var startPoint = new Point2D(-separationX, -separationZ);
                        var endPoint = new Point2D(floatingFace.Length + separationX, supportedHeight);
                        var roomElementArea = double.IsNaN(supportedHeight) ? null : new Area(new Rectangle2D(startPoint, endPoint));

                        Region roomElementRegion = null;
                        // With adaptation a new region is created and taken from
                        // room.CurrentRegion; otherwise the face's whole fill region is tiled.
                        if (applyAdaptation)
                        {
                            command.Insert(new CreateRegionCommand(roomElementArea, face.Surface, ViewModes.SURFACE, info.RegionType).InvokeWithUndo(false));
                            roomElementRegion = room.CurrentRegion;
                        }
                        else
                        {
                            roomElementRegion = face.Surface.MainRegion.FillRegion;
                        }

                        Region tilingRegion = null;
                        if (wallTileBoard != null)
                        {
                            command.Insert(new WallRegionTileCommand(CommandsStrings.TILE_THE_REGION, roomElementRegion, wallTileBoard, info.RegionType).InvokeWithUndo(false));
                            // The tiled region is looked up, and apertures tiled in the schema
                            // case, only when the mural's room is Get.CurRoom; otherwise
                            // tilingRegion stays null and no alignment follows.
                            if (room == Get.CurRoom)
                            {
                                tilingRegion = this.FindTilingRegion(face.Surface, info.RegionType);
                            }
                        }
                        else
                        {
                            TileRegionCommand bandCommand = new TileRegionCommand(CommandsStrings.TILE_THE_REGION, roomElementRegion, tilingSchema.Clone(), double.NaN, Point2D.NaN, TiledRegion.StartingPointPosition.LOWER_LEFT, null) { IsDirectional = false, AutoCreate = false };
                            command.Insert(bandCommand.InvokeWithUndo(false));
                            if (room == Get.CurRoom)
                            {
                                tilingRegion = room.CurrentRegion;
                                this.TileFaceApertures(command, face, tilingSchema, info.RegionType);
                            }
                        }

                        // Adapted BehindBath regions on the given face are shifted around
                        // maxDistanceXForMaxWidth when it is a number; other adapted regions are
                        // aligned with the floor tiling.
                        if (tilingRegion != null && applyAdaptation)
                        {
                            if (info.RegionType == RegionAllocationTypes.BehindBath && param == face && double.IsNaN(maxDistanceXForMaxWidth) == false)
                            {
                                this.MovePointForSpace(tilingRegion, maxDistanceXForMaxWidth);
                            }
                            else
                            {
                                this.AlignWithFloorTiling(tilingRegion);
                            }
                        }
                    }

                    // Without adaptation the mural's top face is tiled as well, its tiled parts
                    // starting from LOWER_LEFT, and the resulting region takes the area's
                    // allocation type.
                    if (applyAdaptation == false)
                    {
                        var topFace = isPiece.TopFace;
                        if (wallTileBoard != null)
                        {
                            command.Insert(new WallRegionTileCommand(CommandsStrings.TILE_THE_REGION, topFace.Surface.MainRegion.FillRegion, wallTileBoard, info.RegionType).InvokeWithUndo(true));
                            if (topFace.Surface.MainRegion.FillRegion is WallTileBoardRegion tiling)
                            {
                                tiling.AllocationType = info.RegionType;
                                foreach (Region region in tiling.RegionsInHiererhy)
                                {
                                    if (region == tiling)
                                    {
                                        continue;
                                    }

                                    if (region is TiledRegion tiledRegion)
                                    {
                                        tiledRegion.MoveStartingPoint(TiledRegion.StartingPointPosition.LOWER_LEFT);
                                    }
                                }
                            }
                        }
                        else
                        {
                            var regionTop = topFace.Surface.MainRegion.FillRegion;
                            if (regionTop != null)
                            {
                                TileRegionCommand bandCommand = new TileRegionCommand(CommandsStrings.TILE_THE_REGION, regionTop, tilingSchema.Clone(), double.NaN, Point2D.NaN, TiledRegion.StartingPointPosition.LOWER_LEFT, null) { IsDirectional = false, AutoCreate = false };
                                command.Insert(bandCommand.InvokeWithUndo(true));
                                if (topFace.Surface.MainRegion.FillRegion is TiledRegion tiling)
                                {
                                    tiling.AllocationType = info.RegionType;
                                }
                            }
                        }
                    }

                    // Optimization is inserted only when floatingFace's room is Get.CurRoom.
                    if (floatingFace.Room == Get.CurRoom)
                    {
                        command.Insert(new OptimizeTilingCommand(isPiece).InvokeWithUndo(true));
                    }

                    return true;
                }

                // A mural whose surface is a master without slaves is tiled as a whole: with a
                // board through MuralCommand using info.BaseBoard, after which its top-face board
                // region gets the type and LOWER_LEFT starts; with a schema through cap and face
                // commands, tiling apertures only for murals taller than 500.
                if (wallTileBoard != null)
                {
                    command.Insert(new MuralCommand(CommandsStrings.TILE_MURAL_GROUP, isPiece, info.BaseBoard).InvokeWithUndo(true));

                    var tileRegion = isPiece.TopFace?.Surface?.MainRegion?.FillRegion as WallTileBoardRegion;
                    if (tileRegion != null)
                    {
                        tileRegion.AllocationType = info.RegionType;
                        foreach (Region region in tileRegion.RegionsInHiererhy)
                        {
                            if (region == tileRegion)
                            {
                                continue;
                            }

                            if (region is TiledRegion tiledRegion)
                            {
                                tiledRegion.MoveStartingPoint(TiledRegion.StartingPointPosition.LOWER_LEFT);
                            }
                        }
                    }
                }
                else
                {
                    command.Insert(new TopBottomTilingCommand(CommandsStrings.TILE_MURAL_CAPS, isPiece, tilingSchema.Clone()).InvokeWithUndo(true));
                    command.Insert(new MuralSuccessiveTilingCommand(CommandsStrings.TILE_MURAL_FACES, isPiece, tilingSchema.Clone()).InvokeWithUndo(true));

                    if (isPiece.Height > 500)
                    {
                        this.TileMuralApertures(command, isPiece, tilingSchema, info.RegionType);
                    }
                }

                // Marks every fill region of the mural with the area's allocation type.
                this.SetAllocationType(isPiece, info.RegionType);

                if (floatingFace.Room == Get.CurRoom)
                {
                    command.Insert(new OptimizeTilingCommand(isPiece).InvokeWithUndo(true));
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the allocation type on each surface's fill region that is a WallTileBoardRegion or
        /// a VisibleRegion; other fill regions and surfaces without one are left unchanged.
        /// </summary>
        private void SetAllocationType(Construction isPiece, RegionAllocationTypes type)
        {
            foreach (Surface surface in isPiece.AllSurfaces)
            {
                if (surface.MainRegion.FillRegion != null)
                {
                    WallTileBoardRegion wallTileBoardRegion = surface.MainRegion.FillRegion as WallTileBoardRegion;
                    if (wallTileBoardRegion != null)
                    {
                        wallTileBoardRegion.AllocationType = type;
                    }
                    else
                    {
                        var visibleRegion = surface.MainRegion.FillRegion as VisibleRegion;
                        if (visibleRegion != null)
                        {
                            visibleRegion.AllocationType = type;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Positions a region's tile grid. AlignWithFloorTiling is always called first; when it
        /// returns true or point is NaN, a plain tiled region only has its starting point lifted by
        /// how far its bottom lies below Y 0 (MinY -50 lifts it by 50). Otherwise every tiled
        /// sub-region of a board, chosen at X point and Y 100, or the tiled region itself starts
        /// half a tile-with-joint width after point. Example: point 1200 and width 300 give X 1350.
        /// </summary>
        private void MovePointForSpace(Region region, double point)
        {
            if (this.AlignWithFloorTiling(region) == true || double.IsNaN(point))
            {
                var tiledRegion = region as TiledRegion;
                if (tiledRegion != null)
                {
                    var bounds = region.Area.GetBounds();
                    tiledRegion.StartingPoint -= Math.Min(0, bounds.MinY) * Vector2D.OrtY;
                }

                return;
            }

            var wallTileBoardRegion = region as WallTileBoardRegion;
            if (wallTileBoardRegion != null)
            {
                var tiledRegion = wallTileBoardRegion.GetRegionAtHeight(new Point2D(point, 100)) as TiledRegion;
                if (tiledRegion != null)
                {
                    var sizeOfOneTile = tiledRegion.SizeOfRotatedTileWithJoints;
                    double middleX = point + (sizeOfOneTile.Width / 2f);
                    foreach (Region oneRegion in wallTileBoardRegion.RegionsInHiererhy)
                    {
                        if (oneRegion is TiledRegion tiledRegionOne && tiledRegionOne.Area != null)
                        {
                            tiledRegionOne.StartingPoint = new Point2D(middleX, tiledRegionOne.StartingPoint.Y);
                        }
                    }
                }

                return;
            }

            var region2 = region as TiledRegion;
            if (region2 != null)
            {
                var sizeOfOneTile = region2.SizeOfRotatedTileWithJoints;
                var bounds = region2.Area.GetBounds();
                region2.StartingPoint = new Point2D(point + (sizeOfOneTile.Width / 2f), region2.StartingPoint.Y - Math.Min(0, bounds.MinY));
            }
        }

        /// <summary>
        /// Tiles behind a washbasin or bath. It needs bit value 8 (murals) or 4 (wall) in
        /// TilingRuleType and a board or schema. Murals under the fixture are tiled and the wall
        /// region is then sized to cover the fixture and those murals; with no such mural the wall
        /// is tiled through mural tiling or a sink region.
        /// </summary>
        private void ApplyForSanitaryObject(UndoCumulativeCommand command, Room room, RoomObject roomObject, RegionAllocationTypes type)
        {
            var info = this.TilingComposition.GetAreaProperties(type);
            if (info == null || !info.Enabled)
            {
                return;
            }

            bool tileMurals = ((int)info.TilingRuleType & 8) == 8;
            bool tileWall = ((int)info.TilingRuleType & 4) == 4;
            if (!tileMurals && !tileWall)
            {
                return;
            }

            this.GetShowerTilingSchema(info, out var wallTileBoard, out var tilingSchema);
            if (wallTileBoard == null && tilingSchema == null)
            {
                return;
            }

            // centre is the middle of the fixture's footprint: connector location plus half the
            // width along its direction and half the thickness along minus its normal.
            var direction = Vector2D.OrtX.Rotate(roomObject.GlobalConnector.RotationZ * Math.PI / 180.0);
            var normal = -direction.Normal();
            var widthVector = roomObject.Width * direction;
            var depthVector = roomObject.Thickness * normal;
            var center = roomObject.GlobalConnector.Location.ToPointXY() + (widthVector / 2.0) + (depthVector / 2.0);
            var murals = new List<Mural>();
            var topHeight = roomObject.GlobalMountingHeight + roomObject.Height;
            // A mural counts when its footprint contains that centre and it is both mounted and
            // topped no higher than the fixture's top. ForbidAutoTiling murals are dropped except
            // for BehindBath, where they still count for the face and extents but are neither
            // tiled nor optimized.
            foreach (Mural mural in room.Murals)
            {
                if (mural.ForbidAutoTiling && type != RegionAllocationTypes.BehindBath)
                {
                    continue;
                }

                var mountingHeight = mural.GlobalMountingHeight;
                if (mountingHeight > topHeight || mountingHeight + mural.Height > topHeight || !mural.GetShapeOnGround().Contains(center))
                {
                    continue;
                }

                murals.Add(mural);
                if (mural.ForbidAutoTiling)
                {
                    continue;
                }

                // Tiling the mural needs bit value 8; with only bit 4 the mural is not tiled here
                // but is still optimized in Get.CurRoom.
                if (tileMurals)
                {
                    if (wallTileBoard != null)
                    {
                        command.Insert(new MuralCommand(CommandsStrings.TILE_MURAL_GROUP, mural, wallTileBoard).InvokeWithUndo(true));
                    }
                    else
                    {
                        command.Insert(new TopBottomTilingCommand(CommandsStrings.TILE_MURAL_CAPS, mural, tilingSchema.Clone()).InvokeWithUndo(true));
                        command.Insert(new MuralSuccessiveTilingCommand(CommandsStrings.TILE_MURAL_FACES, mural, tilingSchema.Clone()).InvokeWithUndo(true));
                        this.TileMuralApertures(command, mural, tilingSchema, info.RegionType);
                    }

                    this.SetAllocationType(mural, info.RegionType);
                }

                if (this.m_room == Get.CurRoom)
                {
                    command.Insert(new OptimizeTilingCommand(mural).InvokeWithUndo(true));
                }
            }

            // With no mural, the wall face is tried as a mural first and otherwise tiled as a sink
            // region covering the fixture and its neighbours.
            if (murals.Count == 0)
            {
                var face = FindWallFace(room, roomObject);
                if (face == null)
                {
                    return;
                }

                if (this.ApplyMuralTiling(info, face, command, double.NaN, true, double.NaN))
                {
                    return;
                }

                var faceRange = this.GetSurfaceRange(roomObject, face, room);
                this.ApplyForSinkRegion(command, new Tuple<Point2D, Point2D, ConstructionFace>(faceRange.Item1, faceRange.Item2, face), type);
                return;
            }

            // The wall face is searched with the murals' own faces excluded, so a mural face
            // nearer the fixture is not chosen.
            var muralFaces = new List<ConstructionFace>();
            foreach (Mural mural in murals)
            {
                muralFaces.AddRange(mural.AllFaces);
            }

            var wallFace = FindWallFace(room, roomObject, muralFaces);
            if (wallFace == null)
            {
                return;
            }

            var elements = new List<RoomElement>();
            elements.Add(roomObject);
            elements.AddRange(murals);

            // Width is the extent of the fixture and murals along the wall line; depth is their
            // extent along a line through the wall start pointing along minus the wall line's
            // normal. Only BehindBath gets a region height; the NaN used otherwise fails the
            // positive check in ApplyRoomElement.
            var faceLine = new Line2D(wallFace.GlobalStartPoint, wallFace.GlobalEndPoint);
            var widthRange = this.GetElementsRange(elements, faceLine, false);
            var width = widthRange.Item1.Distance(widthRange.Item2);
            var lineNormal = -faceLine.GetNormal(true);
            var depthRange = this.GetElementsRange(elements, new Line2D(wallFace.GlobalStartPoint, lineNormal), true);
            var depth = depthRange.Item1.Distance(depthRange.Item2);
            var origin = new Point3D(widthRange.Item1, 0);
            var regionHeight = type == RegionAllocationTypes.BehindBath ? this.GetRegionHeight(roomObject, width, depth) : double.NaN;
            this.ApplyRoomElement(command, room, wallFace, origin, width, depth, type, regionHeight, 0);
        }

        /// <summary>
        /// Tiles recess and top seam aperture sides on every face of the mural.
        /// </summary>
        private void TileMuralApertures(UndoCumulativeCommand bundleCommand, Mural mural, TilingSchema initTilingSchema, RegionAllocationTypes regionType)
        {
            foreach (ConstructionFace face in mural.Faces)
            {
                this.TileFaceApertures(bundleCommand, face, initTilingSchema, regionType);
            }
        }

        /// <summary>
        /// Only recess and top seam apertures are tiled; each gets its own clone of the schema and
        /// is marked with the region type.
        /// </summary>
        private void TileFaceApertures(UndoCumulativeCommand bundleCommand, ConstructionFace parentFace, TilingSchema initTilingSchema, RegionAllocationTypes regionType)
        {
            foreach (HalfAperture aperture in parentFace.HalfsApertures)
            {
                if (aperture.Aperture.Type != ApertureTypes.Recess && aperture.Aperture.Type != ApertureTypes.Top_Seam)
                {
                    continue;
                }

                bundleCommand.Insert(new TileApertureCommand(CommandsStrings.TILE_APERTURE_SIDES, aperture, initTilingSchema.Clone()).InvokeWithUndo(true));
                this.SetAllocationType(aperture, regionType);
            }
        }

        /// <summary>
        /// Works like TileFaceApertures but keeps only apertures whose base plane bounds overlap
        /// the bounds of area, a box test rather than an exact shape test.
        /// </summary>
        private void TileFaceAperturesInArea(UndoCumulativeCommand bundleCommand, ConstructionFace parentFace, Area area, TilingSchema initTilingSchema, RegionAllocationTypes regionType)
        {
            foreach (HalfAperture aperture in parentFace.HalfsApertures)
            {
                if (aperture.Aperture.Type != ApertureTypes.Recess && aperture.Aperture.Type != ApertureTypes.Top_Seam)
                {
                    continue;
                }

                var bounds = aperture.BasePlaneArea.GetBounds();

                if (bounds.Intersects(area.GetBounds()) == false)
                {
                    continue;
                }

                bundleCommand.Insert(new TileApertureCommand(CommandsStrings.TILE_APERTURE_SIDES, aperture, initTilingSchema.Clone()).InvokeWithUndo(true));
                this.SetAllocationType(aperture, regionType);
            }
        }

        /// <summary>
        /// Adjusts a requested region top, itmShape.MaxY. Here supportedHeight is the largest drop
        /// and maxDeviationToOptimize the largest rise allowed; both negative returns the request.
        /// It first tries to snap to an edge of another region overlapping in X; if none is close
        /// enough, it snaps to a tile row boundary of the schema or board section at the region's
        /// bottom.
        /// </summary>
        private double OptimizeRegionHeight(Surface surface, Rectangle2D itmShape, double floorHeight, WallTileBoard wallTileBoard, TilingSchema itmAsTilingSchema, double supportedHeight = -1, double maxDeviationToOptimize = 300)
        {
            var itmHeight = itmShape.MaxY;
            if (supportedHeight < 0 && maxDeviationToOptimize < 0)
            {
                return itmHeight;
            }

            var minX = itmShape.MinX;
            var maxiX = itmShape.MaxX;
            bool applied = false;
            // Edge snapping is tried only when the request is more than 100 away from floorHeight,
            // and regions spanning from floor to floorHeight (within 10 at each end) are ignored.
            if (Math.Abs(itmHeight - floorHeight) > 100)
            {
                var offsetPositiviValidation = supportedHeight;
                var offsetNegativeValidation = maxDeviationToOptimize;
                foreach (Region region in surface.MainRegion.RegionsInHiererhy)
                {
                    if (region.Area == null)
                    {
                        continue;
                    }

                    var bounds = region.Area.GetBounds();
                    if (bounds.MinX > maxiX || bounds.MaxX < minX)
                    {
                        continue;
                    }

                    if (Math.Abs(bounds.MaxY - floorHeight) < 10 && Math.Abs(bounds.MinY) < 10)
                    {
                        continue;
                    }

                    // The nearest region edge above the request is tracked for a rise, the nearest
                    // below for a drop; a rise wins when it is smaller than
                    // maxDeviationToOptimize. Example: request 1200 and a region starting at 1350
                    // give 150 < 300, so 1350.
                    if (maxDeviationToOptimize > 0)
                    {
                        if (bounds.MinY > itmHeight || bounds.MaxY > itmHeight)
                        {
                            var distance = (bounds.MinY > itmHeight ? Math.Max(bounds.MinY, 0) : bounds.MaxY) - itmHeight;

                            if (distance < offsetNegativeValidation)
                            {
                                offsetNegativeValidation = distance;
                            }
                        }
                    }

                    if (supportedHeight > 0)
                    {
                        if (bounds.MaxY < itmHeight || bounds.MinY < itmHeight)
                        {
                            var distance = itmHeight - (bounds.MaxY < itmHeight ? bounds.MaxY : Math.Max(bounds.MinY, 0));
                            if (distance < offsetPositiviValidation)
                            {
                                offsetPositiviValidation = distance;
                            }
                        }
                    }
                }

                if (maxDeviationToOptimize > 0 && offsetNegativeValidation < maxDeviationToOptimize)
                {
                    itmHeight += offsetNegativeValidation;
                    applied = true;
                }
                else if (supportedHeight > 0 && offsetPositiviValidation < supportedHeight)
                {
                    itmHeight -= offsetPositiviValidation;
                    applied = true;
                }
            }

            if (applied == false)
            {
                TilingSchema sizeOferializedSchema = itmAsTilingSchema;
                double lineHeight = 0d;
                // A region starting at Y 0 uses the floor joint size, otherwise half the schema's
                // joint. With a board the schema comes from the section at the region's bottom,
                // and the request is returned unchanged when that section is not a TilingSection
                // with a schema.
                double requiredJointSize = Math.Abs(itmShape.MinY) < 0.1 ? Get.JointSelector.CurrentUserJointFloor : -1;
                if (wallTileBoard != null)
                {
                    var currentSection = this.FindSectionByHeight(wallTileBoard, itmShape.MinY);
                    if (currentSection == null)
                    {
                        return itmHeight;
                    }

                    TilingSection sectionAsTilingSection = currentSection.Item1 as TilingSection;
                    if (sectionAsTilingSection == null || sectionAsTilingSection.TilingSchema == null)
                    {
                        return itmHeight;
                    }

                    sizeOferializedSchema = sectionAsTilingSection.TilingSchema;

                    if (requiredJointSize < 0)
                    {
                        requiredJointSize = sizeOferializedSchema.MainTile.JointSize / 2f;
                    }

                    lineHeight = requiredJointSize + itmShape.MinY;
                }
                else
                {
                    if (requiredJointSize < 0)
                    {
                        requiredJointSize = sizeOferializedSchema.MainTile.JointSize / 2f;
                    }

                    lineHeight = requiredJointSize + itmShape.MinY;
                }

                // tileRover is one tile height plus one joint. Example: bottom 0, floor joint 3,
                // joint 3, tile height 297 give lineHeight 3, pitch 300 and first boundary 301.5.
                // A request of 1200 gives 2 whole rows above it, lineHeight 901.5 and next
                // boundary 1201.5; 901.5 is not below 600.75 and the rise limit is positive, so
                // the result is 1201.5. Requests at or below the first boundary are kept.
                float tileRover = sizeOferializedSchema.MainTile.Height + sizeOferializedSchema.MainTile.JointSize;

                double baseHeight = lineHeight - (sizeOferializedSchema.MainTile.JointSize / 2f) + tileRover;
                if (itmHeight > baseHeight)
                {
                    var lines2 = (int)((itmHeight - baseHeight) / tileRover);
                    lineHeight = baseHeight + (tileRover * lines2);
                    baseHeight = lineHeight + tileRover;
                    if (supportedHeight > 0 && lineHeight < baseHeight / 2.0)
                    {
                        itmHeight = lineHeight;
                    }
                    else if (maxDeviationToOptimize > 0)
                    {
                        itmHeight = baseHeight;
                    }
                }
            }

            return itmHeight;
        }

        /// <summary>
        /// Finds the board section containing a height and returns the section, its base and its
        /// height. Available sections with non-zero height stack from a base equal to the wall
        /// joint size, and a height of 0 returns the first such section. Example: joint 2 with
        /// sections 600 and 1200 covers 2 to 602, then 602 to 1802, so 1000 selects the second.
        /// Beyond the last section the fill section is returned with the room height left above the
        /// accumulated base.
        /// </summary>
        private Tuple<WallTileBoardSection, double, double> FindSectionByHeight(WallTileBoard wallTileBoard, double height)
        {
            var baseHeight = 0d;
            foreach (WallTileBoardSection section in wallTileBoard.Sections)
            {
                if (section.IsUnavailable)
                {
                    continue;
                }

                var sectionHeight = section.GetHeight(this.m_room.Height, wallTileBoard.Orientation);
                if (sectionHeight != 0)
                {
                    if (baseHeight == 0)
                    {
                        baseHeight = Get.JointSelector.CurrentUserJointWall;
                    }

                    if (height == 0)
                    {
                        return new Tuple<WallTileBoardSection, double, double>(section, baseHeight, sectionHeight);
                    }

                    if (baseHeight <= height && height <= baseHeight + sectionHeight)
                    {
                        return new Tuple<WallTileBoardSection, double, double>(section, baseHeight, sectionHeight);
                    }

                    baseHeight += sectionHeight;
                }
            }

            return new Tuple<WallTileBoardSection, double, double>(wallTileBoard.FillSection, baseHeight, this.m_room.Height - baseHeight);
        }

        /// <summary>
        /// For height 0, returns the schema of the first available TilingSection with positive
        /// bounds height or absolute height, then the fill section's schema, else null; other
        /// heights use the section found by FindSectionByHeight and give null when it is not a
        /// TilingSection.
        /// </summary>
        private TilingSchema GetTilingSchema(WallTileBoard wallTileBoard, double height)
        {
            if (height == 0)
            {
                TilingSection filledSection = null;
                foreach (WallTileBoardSection section in wallTileBoard.Sections)
                {
                    if (section.IsUnavailable)
                    {
                        continue;
                    }

                    if (section.GetBounds().Height > 0 || section.AbsoluteHeight > 0)
                    {
                        filledSection = section as TilingSection;
                    }

                    if (filledSection != null)
                    {
                        return filledSection.TilingSchema;
                    }
                }

                filledSection = wallTileBoard.FillSection as TilingSection;
                if (filledSection != null)
                {
                    return filledSection.TilingSchema;
                }

                return null;
            }

            var section2 = this.FindSectionByHeight(wallTileBoard, height);
            if (section2 == null)
            {
                return null;
            }

            return (section2.Item1 is TilingSection tilingSection) ? tilingSection.TilingSchema : null;
        }

        /// <summary>
        /// Lays out one region behind a fixture range on a wall and tiles it. The range is widened
        /// by the margins but not past other regions or recorded sink ranges, optionally snapped to
        /// the tile grid, and then either merged into a matching neighbour region, created as a new
        /// region, or, when it covers the whole wall, replaced by tiling the master's fill region
        /// and its slaves.
        /// </summary>
        private void ApplyForSinkRegion(UndoCumulativeCommand command, Tuple<Point2D, Point2D, ConstructionFace> sinkInfo, RegionAllocationTypes type)
        {
            var face = sinkInfo.Item3;
            var info = this.TilingComposition.GetAreaProperties(type);
            if (info == null || info.Enabled == false)
            {
                return;
            }

            this.GetShowerTilingSchema(info, out var wallTileBoard, out var tilingSchema);
            if (wallTileBoard == null && tilingSchema == null)
            {
                return;
            }

            // Work happens on the master face, so the m_sinkRegions entries compared below must
            // match the master face.
            if (face.Surface.MainRegion.IsMaster == false)
            {
                face = face.Surface.MainRegion.MasterRegion.Surface.Face;
            }

            var master = face.Surface.MainRegion;
            Area areaMaster = master.Area;
            if (areaMaster == null)
            {
                areaMaster = master.FullArea;
            }

            // A NaN RegionHeight means room height and Optimize snaps it; DefaultTop keeps
            // RegionHeight as is, since no supported height is passed here.
            var supportedHeight = info.RegionHeight;
            var room = face.Room;
            if (double.IsNaN(supportedHeight))
            {
                supportedHeight = room.Height;
            }
            else if (info.TopFitTileType == SanitaryAreaTilingProperties.TopFitTileTypes.Optimize)
            {
                supportedHeight = this.OptimizeRegionHeight(face.Surface, new Rectangle2D(sinkInfo.Item1.X, 0.0, sinkInfo.Item2.X - sinkInfo.Item1.X, supportedHeight), room.Height, wallTileBoard, tilingSchema, info.MaxSnapDistance, 300);
            }

            var topPointReal = new Point3D(0, 0, supportedHeight);
            var topY = face.Surface.Project(topPointReal).Y;

            // xStart and xEnd begin at the wall area's ends; leftDistance and rightDistance are
            // the free space from the fixture range to them.
            var largestRegionArea = areaMaster.GetBounds();
            var xStart = largestRegionArea.MinX;
            var xEnd = largestRegionArea.MaxX;
            var topLeft = face.Surface.Project(new Point3D(sinkInfo.Item1, 0));
            var topRight = face.Surface.Project(new Point3D(sinkInfo.Item2, topY));
            var topLeftX = topLeft.X;
            var topRightX = topRight.X;
            var margin = info.Margins;
            var leftDistance = topLeftX - xStart;
            var rightDistance = xEnd - topRightX;

            // check distance to the other sink regions
            var regionLimitsList = new List<Rectangle2D>();
            // Obstacles are every region with an area in the master's hierarchy plus recorded sink
            // ranges of other types on the same face, the latter spanning Y 0 to the region top.
            foreach (Region region in master.RegionsInHiererhy)
            {
                if (region.Area == null)
                {
                    continue;
                }

                var regionBounds = region.Area.GetBounds();
                regionLimitsList.Add(regionBounds);
            }

            foreach (Tuple<RegionAllocationTypes, ConstructionFace, Point2D, Point2D> sinkRegion in this.m_sinkRegions)
            {
                if (sinkRegion.Item2 != face || sinkRegion.Item1 == type)
                {
                    continue;
                }

                regionLimitsList.Add(new Rectangle2D(sinkRegion.Item3.X, 0, Math.Abs(sinkRegion.Item4.X - sinkRegion.Item3.X), topRight.Y));
            }

            // Obstacles outside the region's height band and ones spanning the whole wall are
            // ignored; for the rest, the nearest edge to the left or right of the range becomes
            // the new limit. Example: range start 1000, wall at 0 and an obstacle from 200 to 600
            // move the limit to 200 and then to 600, leaving 400.
            foreach (var sinkRect in regionLimitsList)
            {
                if (sinkRect.MinY > topRight.Y || sinkRect.MaxY < topLeft.Y)
                {
                    continue;
                }

                if (sinkRect.MinX <= xStart && sinkRect.MaxX >= xEnd)
                {
                    continue;
                }

                var moveMarginLeft = topLeftX - sinkRect.MinX;
                if (moveMarginLeft > 0 && moveMarginLeft < leftDistance)
                {
                    leftDistance = moveMarginLeft;
                    xStart = sinkRect.MinX;
                }

                moveMarginLeft = topLeftX - sinkRect.MaxX;
                if (moveMarginLeft > 0 && moveMarginLeft < leftDistance)
                {
                    leftDistance = moveMarginLeft;
                    xStart = sinkRect.MaxX;
                }

                var moveMarginRight = sinkRect.MinX - topRightX;
                if (moveMarginRight > 0 && moveMarginRight < rightDistance)
                {
                    rightDistance = moveMarginRight;
                    xEnd = sinkRect.MinX;
                }

                moveMarginRight = sinkRect.MaxX - topRightX;
                if (moveMarginRight > 0 && moveMarginRight < rightDistance)
                {
                    rightDistance = moveMarginRight;
                    xEnd = sinkRect.MaxX;
                }
            }

            // A side takes all its free space when that is no more than the margin; with Optimize
            // it also takes it all when the surplus over the margin is under MaxSnapDistance;
            // otherwise it takes the margin. Example: margin 100, space 150 and MaxSnapDistance
            // 100 leave a surplus of 50 < 100, so 150.
            double sideMarginLeft = margin;
            if (leftDistance <= margin)
            {
                sideMarginLeft = leftDistance;
            }
            else if (info.SideFitTileType == SanitaryAreaTilingProperties.SideFitTileTypes.Optimize)
            {
                sideMarginLeft = leftDistance - margin < info.MaxSnapDistance ? leftDistance : margin;
            }
            else
            {
                sideMarginLeft = margin;
            }

            topLeft = new Point2D(topLeftX - sideMarginLeft, topLeft.Y);

            double sideMarginRight = margin;
            if (rightDistance <= margin)
            {
                sideMarginRight = rightDistance;
            }
            else if (info.SideFitTileType == SanitaryAreaTilingProperties.SideFitTileTypes.Optimize)
            {
                sideMarginRight = rightDistance - margin < info.MaxSnapDistance ? rightDistance : margin;
            }
            else
            {
                sideMarginRight = margin;
            }

            topRight = new Point2D(topRightX + sideMarginRight, topRight.Y);

            var tileOrigin = Point2D.NaN;
            // Unless SideFitTileType is Reduce, both edges snap to the tile grid; a snapped edge
            // beyond an obstacle limit that differs from the wall end by more than 1 is pulled
            // back to it, and a snapped left edge less than MaxSnapDistance right of xStart
            // becomes xStart, mirrored on the right. The grid origin is kept for tiling.
            if (info.SideFitTileType != SanitaryAreaTilingProperties.SideFitTileTypes.Reduce)
            {
                var maxSnapDistance = info.MaxSnapDistance;
                var itmSchema = wallTileBoard != null ? this.GetTilingSchema(wallTileBoard, 0) : tilingSchema;
                var tilingAndSizeWidth = this.GetEqualTiledSize(topLeft, topRight, face.Surface, itmSchema);

                var snappedX = tilingAndSizeWidth.Item1;
                if (Math.Abs(xStart - largestRegionArea.MinX) > 1 && xStart > snappedX)
                {
                    snappedX = xStart;
                }

                if (snappedX - xStart < maxSnapDistance)
                {
                    snappedX = xStart;
                }

                topLeft = new Point2D(snappedX, topLeft.Y);

                snappedX = tilingAndSizeWidth.Item2;
                if (Math.Abs(xEnd - largestRegionArea.MaxX) > 1 && xEnd < snappedX)
                {
                    snappedX = xEnd;
                }

                if (xEnd - snappedX < maxSnapDistance)
                {
                    snappedX = xEnd;
                }

                topRight = new Point2D(snappedX, topRight.Y);

                tileOrigin = tilingAndSizeWidth.Item3;
            }

            // An edge within 0.1 of a wall end is pushed 30 beyond it and counts as reaching that
            // end.
            var distanceForAllowingCreateMaxRegion = 30d;
            var maxLeft = topLeft.X <= largestRegionArea.MinX;
            var maxRight = topRight.X >= largestRegionArea.MaxX;
            if (Math.Abs(topLeft.X - largestRegionArea.MinX) < 0.1)
            {
                topLeft = new Point2D(largestRegionArea.MinX - distanceForAllowingCreateMaxRegion, topLeft.Y);
                maxLeft = true;
            }

            if (Math.Abs(topRight.X - largestRegionArea.MaxX) < 0.1)
            {
                topRight = new Point2D(largestRegionArea.MaxX + distanceForAllowingCreateMaxRegion, topRight.Y);
                maxRight = true;
            }

            var orign = tileOrigin;
            // Full-wall mode needs no cosmetic regions on the master, both edges at or beyond the
            // wall ends and a height at least the wall area's height.
            var applyForMaxSpace = master.CosmeticRegions.Count == 0 && maxLeft && maxRight && supportedHeight >= largestRegionArea.Height;

            // apply tiling
            Region roomElementRegion = master.FillRegion;
            if (applyForMaxSpace == false)
            {
                var hasOrientations = wallTileBoard != null;
                // Before creating a region, an existing typed region tiled the same way (same
                // board, or equal schema) whose bottom and top each lie within 30 of this one is
                // reused. If it starts right of the left edge and inside the range, it is shifted
                // to the left edge and stretched to its own right end; if it ends after the left
                // edge (or within 10 of it) but before the right edge, it is stretched to the
                // right edge. The method then returns without further tiling.
                foreach (Region region in face.Surface.MainRegion.RegionsInHiererhy)
                {
                    var isneighbourWallTileBoard = hasOrientations ? region as WallTileBoardRegion : null;
                    var isneighbourTiledRegion = !hasOrientations ? region as TiledRegion : null;
                    if (isneighbourWallTileBoard == null && isneighbourTiledRegion == null)
                    {
                        continue;
                    }

                    if (isneighbourTiledRegion != null && isneighbourTiledRegion.AllocationType == RegionAllocationTypes.Unknown)
                    {
                        continue;
                    }

                    if (isneighbourWallTileBoard != null && isneighbourWallTileBoard.AllocationType == RegionAllocationTypes.Unknown)
                    {
                        continue;
                    }

                    var neighbourRegionLargestRectangle = isneighbourTiledRegion != null ? isneighbourTiledRegion.FullArea.GetBounds() : isneighbourWallTileBoard.Area.GetBounds();
                    if (Math.Abs(neighbourRegionLargestRectangle.MinY - topLeft.Y) > distanceForAllowingCreateMaxRegion || Math.Abs(neighbourRegionLargestRectangle.MaxY - topRight.Y) > distanceForAllowingCreateMaxRegion)
                    {
                        continue;
                    }

                    Region selectedRegion = isneighbourWallTileBoard;
                    if (isneighbourWallTileBoard == null)
                    {
                        selectedRegion = isneighbourTiledRegion;
                    }

                    if (hasOrientations == true)
                    {
                        if (isneighbourWallTileBoard.WallTileBoard.EqualsBoard(wallTileBoard) == false)
                        {
                            continue;
                        }
                    }
                    else if (tilingSchema.EqualSchema(isneighbourTiledRegion.TilingSchema, false) == false)
                    {
                        continue;
                    }

                    if (neighbourRegionLargestRectangle.MinX > topLeft.X)
                    {
                        if (neighbourRegionLargestRectangle.MinX < topRight.X || Math.Abs(neighbourRegionLargestRectangle.MinX - topRight.X) < 10)
                        {
                            var width = Math.Abs(neighbourRegionLargestRectangle.MaxX - topLeft.X);
                            command.Insert(new HorizontalShiftCommand("SetDistanceX", topLeft.X, selectedRegion, false, ViewModes.SURFACE).InvokeWithUndo(true));
                            command.Insert(new HorizontalStretchCommand("SetWidth", width, selectedRegion, ViewModes.SURFACE).InvokeWithUndo(true));

                            return;
                        }
                    }

                    if (neighbourRegionLargestRectangle.MaxX > topLeft.X || Math.Abs(neighbourRegionLargestRectangle.MaxX - topLeft.X) < 10)
                    {
                        if (neighbourRegionLargestRectangle.MaxX < topRight.X)
                        {
                            var width = Math.Abs(topRight.X - neighbourRegionLargestRectangle.MinX);
                            command.Insert(new HorizontalStretchCommand("SetWidth", width, selectedRegion, ViewModes.SURFACE).InvokeWithUndo(true));

                            return;
                        }
                    }
                }

                // The new region is picked up as room.CurrentRegion.
                command.Insert(new CreateRegionCommand(new Area(new Rectangle2D(topLeft, topRight)), face.Surface, ViewModes.SURFACE, type).InvokeWithUndo(false));
                roomElementRegion = room.CurrentRegion;
            }

            var listOfInfo = new List<(Region, Point2D)>();
            // In full-wall mode the master's fill region and each slave's fill region are tiled,
            // the origin mapped to each slave through 3D so the grids line up; otherwise only the
            // chosen region is tiled.
            if (applyForMaxSpace)
            {
                listOfInfo.Add((face.Surface.MainRegion.FillRegion, orign));
                var regionZero = face.Surface.TransformTo3D(orign);
                foreach (MainRegion slaveRegion in face.Surface.MainRegion.Slaves)
                {
                    listOfInfo.Add((slaveRegion.FillRegion, slaveRegion.Surface.Project(regionZero)));
                }
            }
            else
            {
                listOfInfo.Add((roomElementRegion, orign));
            }

            Command tilingCommand = null;
            foreach (var tuple in listOfInfo)
            {
                if (wallTileBoard != null)
                {
                    this.FillRegionWithBoard(command, tuple.Item1, type, wallTileBoard, tuple.Item2, tuple.Item1.Surface.MainRegion);
                }
                else
                {
                    tilingCommand = new TileRegionCommand(CommandsStrings.TILE_THE_REGION, tuple.Item1, tilingSchema.Clone(), double.NaN, tuple.Item2, TiledRegion.StartingPointPosition.LOWER_LEFT, null) { IsDirectional = false, AutoCreate = false };
                    command.Insert(tilingCommand.InvokeWithUndo(true));
                    this.TileFaceAperturesInArea(command, face, tuple.Item1.Area, tilingSchema.Clone(), type);
                }
            }
        }

        /// <summary>
        /// Tiles a region with a board and, when orign is given, moves the grid of the first board
        /// region of that type in master: every tiled sub-region starts at orign's X, and those
        /// whose bounds Y is below 1 also take orign's Y.
        /// </summary>
        private void FillRegionWithBoard(UndoCumulativeCommand bundleCommand, Region region, RegionAllocationTypes regionType, WallTileBoard wallTileBoard, Point2D orign, MainRegion master)
        {
            if (region == null || wallTileBoard == null)
            {
                return;
            }

            bundleCommand.Insert(new WallRegionTileCommand(CommandsStrings.TILE_THE_REGION, region, wallTileBoard, regionType).InvokeWithUndo(true));
            if (orign.IsNaN() == false)
            {
                WallTileBoardRegion wallRegion = null;
                foreach (Region util in master.RegionsInHiererhy)
                {
                    if (util is WallTileBoardRegion wallTileRegion && wallTileRegion.AllocationType == regionType)
                    {
                        wallRegion = wallTileRegion;
                        break;
                    }
                }

                if (wallRegion != null)
                {
                    foreach (Region tileRegion in wallRegion.RegionsInHiererhy)
                    {
                        if (tileRegion is TiledRegion tiledRegion && tiledRegion.Area != null)
                        {
                            tiledRegion.StartingPoint = new Point2D(orign.X, tiledRegion.Area.GetBounds().Y < 1 ? orign.Y : tiledRegion.StartingPoint.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snaps a horizontal range to whole tiles and returns the left X, right X and grid origin.
        /// An existing tiled region on the surface supplies the origin when one of its tile sizes
        /// matches one of the new tile's within 1, and its pitch only if the rotated widths without
        /// joints differ by under 0.5. Otherwise the pitch is the new tile's width with current
        /// joints and the origin sits mid-range at half a tile height plus the floor joint.
        /// </summary>
        private Tuple<double, double, Point2D> GetEqualTiledSize(Point2D topLeft, Point2D topRight, Surface surface, TilingSchema actualTilingSchema)
        {
            var existingTileSchema = this.FindExistingTiledRegion(surface);
            var orign = Point2D.NaN;
            double tileWidth = (actualTilingSchema != null) ? actualTilingSchema.MainTile.Width : 0f;
            double tileHeight = (actualTilingSchema != null) ? actualTilingSchema.MainTile.Height : 0f;
            var tileJointSize = double.NaN;
            var tileOrigin = Point2D.NaN;
            if (existingTileSchema != null)
            {
                double existingWidth = existingTileSchema.TilingSchema.MainTile.Width;
                double existingHeight = existingTileSchema.TilingSchema.MainTile.Height;
                if (Math.Abs(existingWidth - tileWidth) < 1 || Math.Abs(existingWidth - tileHeight) < 1 || Math.Abs(existingHeight - tileHeight) < 1 || Math.Abs(tileWidth - existingHeight) < 1)
                {
                    tileOrigin = existingTileSchema.StartingPoint;
                    var existingSize = existingTileSchema.SizeOfRotatedTileWithJoints;
                    var existingOptimalSize = existingTileSchema.SizeOfRotatedTileWithoutJoints;
                    var newTileDims = actualTilingSchema.GetSizeOfRotatedTileWithoutJoints(actualTilingSchema.TileAngle);

                    double tileWidthWithoutJoint = newTileDims.Width;
                    if (Math.Abs(existingOptimalSize.Width - tileWidthWithoutJoint) < 0.5)
                    {
                        tileJointSize = existingSize.Width;
                    }
                }
            }

            if (actualTilingSchema != null && double.IsNaN(tileJointSize))
            {
                var jointSettings = Get.JointSelector.CreateJointSettings();
                tileJointSize = actualTilingSchema.TileSize(jointSettings).Width;
                tileOrigin = new Point2D((topLeft.X + topRight.X) / 2.0, (actualTilingSchema.MainTile.Height / 2f) + jointSettings.ToFloorJoint);
            }

            // With no pitch the range is returned unchanged with a NaN origin. Otherwise the left
            // edge takes Item2 of the tile range around it when Item2 minus topLeft.X is under 50,
            // else Item1; the right edge mirrors this with Item1.
            if (double.IsNaN(tileJointSize) == false)
            {
                var resultForTopX = ApertureFitCommand.ComputeTileRange(tileOrigin, topLeft.X, 0d, tileJointSize);
                var resultTopX = topLeft.X;
                if ((resultForTopX.Item2 - resultTopX) < 50)
                {
                    resultTopX = resultForTopX.Item2;
                }
                else
                {
                    resultTopX = resultForTopX.Item1;
                }

                resultForTopX = ApertureFitCommand.ComputeTileRange(tileOrigin, topRight.X, 0d, tileJointSize);
                var resultTopX2 = topRight.X;
                if ((resultTopX2 - resultForTopX.Item1) < 50)
                {
                    resultTopX2 = resultForTopX.Item1;
                }
                else
                {
                    resultTopX2 = resultForTopX.Item2;
                }

                orign = tileOrigin;
                return new Tuple<double, double, Point2D>(resultTopX, resultTopX2, orign);
            }

            return new Tuple<double, double, Point2D>(topLeft.X, topRight.X, orign);
        }

        /// <summary>
        /// Returns the surface's fill region when it is tiled, else the first tiled sub-region of a
        /// board fill region that is at least 100 tall, else null.
        /// </summary>
        private TiledRegion FindExistingTiledRegion(Surface surface)
        {
            var tiledRegion = surface.MainRegion.FillRegion as TiledRegion;
            if (tiledRegion != null)
            {
                return tiledRegion;
            }

            var wallTileBoardRegion = surface.MainRegion.FillRegion as WallTileBoardRegion;
            if (wallTileBoardRegion != null)
            {
                foreach (Region region in wallTileBoardRegion.RegionsInHiererhy)
                {
                    if (region is TiledRegion tiledRegionValue && tiledRegionValue.Area != null && tiledRegionValue.Area.GetBounds().Height >= 100)
                    {
                        return tiledRegionValue;
                    }
                }
            }

            return tiledRegion;
        }

        /// <summary>
        /// Replaces a slave face by its master face and returns its end points; when the master has
        /// slaves, the ends become the two extremes among all master and slave face ends, ordered
        /// along the master's direction.
        /// </summary>
        private void UpdateParameters(ref ConstructionFace face, ref Point2D pointStart, ref Point2D pointEnd)
        {
            if (face.Surface.MainRegion.IsMaster == false)
            {
                face = face.Surface.MainRegion.MasterRegion.Surface.Face;
            }

            pointStart = face.GlobalStartPoint;
            pointEnd = face.GlobalEndPoint;
            var direction = face.GlobalDirection;
            if (face.Surface.MainRegion.Slaves.Count > 0)
            {
                var centers = new List<Point2D>();
                centers.Add(pointStart);
                centers.Add(pointEnd);
                foreach (MainRegion slaveRegion in face.Surface.MainRegion.Slaves)
                {
                    var slaveFace = slaveRegion.Surface.Face;
                    centers.Add(slaveFace.GlobalStartPoint);
                    centers.Add(slaveFace.GlobalEndPoint);
                }

                this.OrderForAPoint(centers, pointStart, direction);
                pointStart = centers[0];
                pointEnd = centers[centers.Count - 1];
            }
        }

        /// <summary>
        /// Finds the wall an object stands against. A SideFaceConnector with Location.Y under 200
        /// gives its face directly. Otherwise the point at half the object's width along its
        /// rotated X is used, and the nearest side face not in except is chosen whose
        /// construction's vertical span contains the object's Z and whose segment holds the point's
        /// projection strictly between its ends; null when none qualifies. Example: connector (0,
        /// 0), rotation 90 and width 800 give the point (0, 400).
        /// </summary>
        private static ConstructionFace FindWallFace(Room room, RoomObject roomObject, List<ConstructionFace> except = null)
        {
            var connector = roomObject.Connector as SideFaceConnector;
            if (connector != null)
            {
                if (connector.Location.Y < 200)
                {
                    return connector.Face;
                }
            }

            var position2d = roomObject.GlobalConnector.Location.ToPointXY();

            var direction = Vector2D.OrtX.Rotate(roomObject.GlobalConnector.RotationZ * Math.PI / 180.0);
            position2d += (roomObject.Width / 2.0) * direction;
            var distance = double.MaxValue;
            ConstructionFace faceFound = null;
            foreach (ConstructionFace face in room.Faces)
            {
                if (except != null && except.Contains(face))
                {
                    continue;
                }

                if (face.Surface.GetOrientationType() != SurfaceOrientationType.Side)
                {
                    continue;
                }

                if (face.Construction.GlobalConnector.Location.Z > roomObject.GlobalConnector.Location.Z)
                {
                    continue;
                }

                if (face.Construction.GlobalConnector.Location.Z + face.Construction.Height < roomObject.GlobalConnector.Location.Z)
                {
                    continue;
                }

                var faceLine = new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
                var faceFloorProjection = faceLine.Project(position2d);
                var distanceFace = faceFloorProjection.Distance(position2d);
                if (distanceFace < distance && new Vector2D(faceLine.P1, faceFloorProjection) * new Vector2D(faceLine.P2, faceFloorProjection) < 0)
                {
                    distance = distanceFace;
                    faceFound = face;
                }
            }

            return faceFound;
        }

        /// <summary>
        /// Returns the extremes along the face line of the object and its neighbours. Grouped
        /// objects add the group's room objects and murals. Ungrouped ones add other room objects
        /// at least 200 tall, mounted no more than 500 above the object's top, whose ground shapes
        /// intersect its own and which, when their category is known, are lower cupboards, mirror
        /// cupboards or freestanding washbasins.
        /// </summary>
        private Tuple<Point2D, Point2D> GetSurfaceRange(RoomObject roomObject, ConstructionFace face, Room room)
        {
            var faceLine = new Line2D(face.GlobalStartPoint, face.GlobalEndPoint);
            var elements = new List<RoomElement>() { roomObject };
            if (roomObject.Group != null)
            {
                elements.AddRange(roomObject.Group.RoomObjects);
                elements.AddRange(roomObject.Group.Murals);
            }
            else
            {
                var shape = roomObject.GetShapeOnGround();
                foreach (RoomObject neighbourRoomObject in room.RoomObjects)
                {
                    if (neighbourRoomObject == roomObject)
                    {
                        continue;
                    }

                    // This test uses only the face and the object, so when the face's construction
                    // ends less than 100 above the object's Z every neighbour is skipped.
                    if (face.Construction.GlobalConnector.Location.Z + face.Construction.Height < roomObject.GlobalConnector.Location.Z + 100)
                    {
                        continue;
                    }

                    if (neighbourRoomObject.GlobalConnector.Location.Z > roomObject.GlobalConnector.Location.Z + roomObject.Height + 500)
                    {
                        continue;
                    }

                    if (neighbourRoomObject.Height < 200)
                    {
                        continue;
                    }

                    if (neighbourRoomObject.SanitaryObject != null)
                    {
                        var sanitaryType = neighbourRoomObject.SanitaryObject.GetObjectType();
                        if (sanitaryType?.SubCategory?.Category != null)
                        {
                            if (sanitaryType.SubCategory.Category.Type != SanitaryCategoryTypes.LowerCupboards
                            && sanitaryType.SubCategory.Category.Type != SanitaryCategoryTypes.MirrorCupboards
                            && sanitaryType.SubCategory.Category.Type != SanitaryCategoryTypes.FreestandingWashbasins)
                            {
                                continue;
                            }
                        }
                    }

                    if (Area.Intersects(neighbourRoomObject.GetShapeOnGround(), shape) == false)
                    {
                        continue;
                    }

                    elements.Add(neighbourRoomObject);
                }
            }

            return this.GetElementsRange(elements, faceLine, false);
        }

        /// <summary>
        /// Each element gives two points, its connector location and the opposite footprint corner
        /// (Width along its direction plus Thickness along minus its normal), projected onto line;
        /// the first and last after ordering from line's P1 are returned. elements must not be
        /// empty; every caller includes at least the object.
        /// </summary>
        private Tuple<Point2D, Point2D> GetElementsRange(List<RoomElement> elements, Line2D line, bool orderByLine)
        {
            var faceDirection = line.GetVector(true);
            var points = new List<Point2D>();
            foreach (RoomElement roomElement in elements)
            {
                var lowerLeftPoint = roomElement.GlobalConnector.Location.ToPointXY();
                var t = Vector2D.OrtX.Rotate(roomElement.GlobalConnector.RotationZ * Math.PI / 180.0);
                var n = -t.Normal();

                var lowerRightPoint = lowerLeftPoint + (roomElement.Width * t) + (roomElement.Thickness * n);
                var faceProjection1 = line.GetProjection(lowerLeftPoint);
                var faceProjection2 = line.GetProjection(lowerRightPoint);

                points.Add(faceProjection1);
                points.Add(faceProjection2);
            }

            this.OrderForAPoint(points, line.GetP1(), faceDirection);

            return new Tuple<Point2D, Point2D>(points[0], points[points.Count - 1]);
        }

        /// <summary>
        /// Sorts in place by squared distance to a point 10000 times vector behind p1. For points
        /// on a line through p1 along vector this orders them along vector, as long as none lies
        /// beyond that reference point. Example: p1 (0, 0) and vector (1, 0) give reference
        /// (-10000, 0), so -200 comes before 500.
        /// </summary>
        private void OrderForAPoint(List<Point2D> points, Point2D p1, Vector2D vector)
        {
            var mainPoint = p1 - (10000 * vector);
            points.Sort((a, b) => mainPoint.DistanceSqr(a).CompareTo(mainPoint.DistanceSqr(b)));
        }

        /// <summary>
        /// Tiles behind the recorded shower receptor (outer) and tray (inner). Both faces are
        /// reduced to masters before the enabled check. On a shared master face, with bit values 1
        /// and 4 set, mural tiling is tried on each recorded slave face and then on the master,
        /// stopping if the master succeeds. Failing that, both ranges merge into one
        /// BehindShowerCabin region when the gap between them is under 1500; otherwise each is
        /// tiled on its own, the receptor as BehindShowerCabin and the tray as BehindShowerGroup,
        /// when mural tiling does not handle its face.
        /// </summary>
        private void ApplyForShowerDrainGroup(UndoCumulativeCommand bundleCommand, Tuple<Point2D, Point2D, ConstructionFace> outerShowerInfo, Tuple<Point2D, Point2D, ConstructionFace> innerShowerInfo)
        {
            if (outerShowerInfo == null && innerShowerInfo == null)
            {
                return;
            }

            var tilingInfo = this.TilingComposition.GetAreaProperties(RegionAllocationTypes.BehindShowerCabin);
            ConstructionFace outerFace = outerShowerInfo?.Item3;
            if (outerFace != null && outerFace.Surface.MainRegion.IsMaster == false)
            {
                outerFace = outerFace.Surface.MainRegion.MasterRegion.Surface.Face;
            }

            ConstructionFace innerFace = innerShowerInfo?.Item3;
            if (innerFace != null && innerFace.Surface.MainRegion.IsMaster == false)
            {
                innerFace = innerFace.Surface.MainRegion.MasterRegion.Surface.Face;
            }

            if (tilingInfo == null || tilingInfo.Enabled == false)
            {
                return;
            }

            if (outerShowerInfo != null)
            {
                ConstructionFace floatingFace = outerFace;
                if (innerShowerInfo != null)
                {
                    if (outerFace == innerFace)
                    {
                        if (((int)tilingInfo.TilingRuleType & 5) == 5)
                        {
                            if (outerShowerInfo.Item3 != outerFace)
                            {
                                this.ApplyMuralTiling(tilingInfo, outerShowerInfo.Item3, bundleCommand, double.NaN, false, double.NaN);
                            }

                            if (innerShowerInfo.Item3 != innerFace)
                            {
                                this.ApplyMuralTiling(tilingInfo, innerShowerInfo.Item3, bundleCommand, double.NaN, false, double.NaN);
                            }

                            if (this.ApplyMuralTiling(tilingInfo, floatingFace, bundleCommand, double.NaN, true, double.NaN) == true)
                            {
                                return;
                            }
                        }

                        var facePointList = new List<Point2D>();
                        facePointList.Add(outerShowerInfo.Item1);
                        facePointList.Add(outerShowerInfo.Item2);
                        facePointList.Add(innerShowerInfo.Item1);
                        facePointList.Add(innerShowerInfo.Item2);

                        var facePointStart = floatingFace.GlobalStartPoint;
                        var facePointEnd = floatingFace.GlobalEndPoint;
                        this.UpdateParameters(ref floatingFace, ref facePointStart, ref facePointEnd);

                        // Sorting along the master's span, widened over its slaves, puts the outer
                        // ends first and last. Example: receptor 0 to 900 and tray 1200 to 2000
                        // leave middle points 300 apart, so one region runs from 0 to 2000.
                        var sortOrder = facePointStart - (10000 * floatingFace.GlobalDirection);
                        facePointList.Sort((a, b) => sortOrder.DistanceSqr(a).CompareTo(sortOrder.DistanceSqr(b)));

                        if (facePointList[1].Distance(facePointList[2]) < 1500)
                        {
                            this.ApplyForSinkRegion(bundleCommand, new Tuple<Point2D, Point2D, ConstructionFace>(facePointList[0], facePointList[3], floatingFace), RegionAllocationTypes.BehindShowerCabin);

                            return;
                        }
                    }

                    if (this.ApplyMuralTiling(tilingInfo, outerShowerInfo.Item3, bundleCommand, double.NaN, true, double.NaN) == false)
                    {
                        this.ApplyForSinkRegion(bundleCommand, new Tuple<Point2D, Point2D, ConstructionFace>(outerShowerInfo.Item1, outerShowerInfo.Item2, outerShowerInfo.Item3), RegionAllocationTypes.BehindShowerCabin);
                    }

                    if (this.ApplyMuralTiling(tilingInfo, innerShowerInfo.Item3, bundleCommand, double.NaN, true, double.NaN) == false)
                    {
                        this.ApplyForSinkRegion(bundleCommand, new Tuple<Point2D, Point2D, ConstructionFace>(innerShowerInfo.Item1, innerShowerInfo.Item2, innerShowerInfo.Item3), RegionAllocationTypes.BehindShowerGroup);
                    }

                    return;
                }

                // With only a receptor recorded, its face gets mural tiling or a BehindShowerCabin
                // region.
                if (this.ApplyMuralTiling(tilingInfo, outerShowerInfo.Item3, bundleCommand, double.NaN, true, double.NaN) == false)
                {
                    this.ApplyForSinkRegion(bundleCommand, new Tuple<Point2D, Point2D, ConstructionFace>(outerShowerInfo.Item1, outerShowerInfo.Item2, outerShowerInfo.Item3), RegionAllocationTypes.BehindShowerCabin);
                }

                return;
            }

            // With only a tray recorded, its face gets mural tiling or a BehindShowerGroup region.
            if (innerShowerInfo != null && this.ApplyMuralTiling(tilingInfo, innerShowerInfo.Item3, bundleCommand, double.NaN, true, double.NaN) == false)
            {
                this.ApplyForSinkRegion(bundleCommand, new Tuple<Point2D, Point2D, ConstructionFace>(innerShowerInfo.Item1, innerShowerInfo.Item2, innerShowerInfo.Item3), RegionAllocationTypes.BehindShowerGroup);
            }
        }

        /// <summary>
        /// Works like GetSurfaceRange without neighbours: the object and every other child of its
        /// group add three projected points each on the face line, and the extremes ordered from
        /// the face start are returned.
        /// </summary>
        private Tuple<Point2D, Point2D> GetObjectRange(RoomObject roomObject, ConstructionFace face, Room room)
        {
            var faceLine = new Line2D(face.GlobalStartPoint, face.GlobalEndPoint);
            var faceDirection = faceLine.GetVector(true);
            var points = new List<Point2D>();
            this.AddPointsOfRoomElement(points, roomObject, faceLine);

            if (roomObject.Group != null)
            {
                foreach (RoomElement child in roomObject.Group.Children)
                {
                    if (roomObject != child)
                    {
                        this.AddPointsOfRoomElement(points, child, faceLine);
                    }
                }
            }

            var p1 = face.GlobalStartPoint;

            this.OrderForAPoint(points, p1, faceDirection);

            return new Tuple<Point2D, Point2D>(points[0], points[points.Count - 1]);
        }
    }
}
