/*
 * Computes automatic camera placement for a room: which walls face away from the camera, how far
 * back and how high a perspective camera must stand for the room to fill a viewport, and the floor
 * rectangle left once wall tile thickness is taken off. FitToView is the main path. It picks one
 * wall endpoint on each side of the view direction through GetMeasurementData, GetVisibleWalls and
 * CheckPoint, and shifts the camera sideways if one side has no endpoint. It then pulls those
 * endpoints in by tile thickness and sets Location, Tilt and Offset. Last, CheckLocation pushes
 * the camera out of any mural or room object it stands in. The protected static helpers derive
 * distances, heights, bounds and tile thickness from room geometry; GetFloorInnerBoundsFromTop and
 * GetCrossForFacesWithTile share a dictionary that caches per-face thickness.
 */
namespace Priteza.Datamodel.Viewpoints
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.Serialization;
    using global::Priteza.Datamodel.Architect;
    using global::Priteza.Datamodel.Architect.Murals;
    using global::Priteza.Datamodel.Regions;
    using global::Priteza.Geom2D;
    using global::Priteza.Geom2D.Shapes;
    using global::Priteza.Geom3D;
    using Region = global::Priteza.Datamodel.Regions.Region;


    /// <summary>
    /// This viewpoint is automatic type.
    /// It can be recalculated.
    /// </summary>
    [Serializable]
    public class AutoViewpoint : Viewpoint
    {
        #region --> Static

        
        /// <summary>
        /// default minimal near distance treshold in cm.
        /// </summary>
        public const double MIN_NEAR_DISTANCE = 50;
        #endregion

        #region --> Constructors

        /// <summary>
        /// Initializes  a new instance of this class.
        /// </summary>
        /// <param name="description">viewpoint desccription</param>
        public AutoViewpoint(string description) :
            base(description)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class from serialized data.
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">streaming context</param>
        protected AutoViewpoint(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }

        #endregion

        #region --> Methods

        /// <summary>
        /// Recreates the viewpoint
        /// </summary>
        /// <param name="room">the current room for viewpoint</param>
        public virtual void Recreate(Room room)
        {
        }

        /// <summary>
        /// Recreates the viewpoint
        /// </summary>
        /// <param name="room">the current room for viewpoint</param>
        /// <param name="viewSize">viewport size</param>
        public virtual void Recreate(Room room, Size viewSize)
        {
            // Callers that pass a viewport size reach a subclass override of the single-argument
            // form, because the size is dropped here; the base single-argument form does nothing.
            this.Recreate(room);
        }

        #endregion

        #region --> Properties

        /// <summary>
        /// Gets or sets a flag indicating whether viewpoint bounds can exceed MaxBounds
        /// </summary>
        public bool FitToMax { get; set; }

        #endregion

        #region --> Overrides
        /// <summary>
        /// Gets objects which is not visible by this viewpoint
        /// </summary>
        /// <param name="room">room of invisible objects</param>
        /// <returns></returns>
        public override ArrayList GetInvisibleObjects(Room room)
        {
            // Returns the walls whose faces point away from the camera, judged against the line
            // between the camera and the room centre. An empty list means nothing is hidden. Walls
            // are added once per qualifying face, so the same wall can appear more than once.
            ArrayList result = new ArrayList();

            if (room == null)
            {
                throw new ArgumentNullException("room");
            }

            //
            // Creating room center point and direction from room center point to viewpoint
            //
            Rectangle2D roomBounds = room.Floor != null
                ? room.Floor.Surface.MainRegion.Area.GetBounds()
                : AutoViewpoint.GetFloorInnerBounds(room);
            // The room centre comes from the floor region bounds when a floor exists, else from
            // the box around all wall face endpoints and curved face bounds.
            Point2D centerPoint = new Point2D(roomBounds.CenterX, roomBounds.CenterY);
            Point2D vpPoint = new Point2D(this.Location.X, this.Location.Y);
            // Normalised so that only its direction matters in the angle test below.
            Vector2D directionToViewPoint = new Vector2D(vpPoint, centerPoint);
            directionToViewPoint.Normalize();

            //
            // Calculate direction to all walls outer points
            //
            if (room.Floor != null)
            {
                // Tallest wall among the room's faces. A camera higher than this sees over the
                // walls, so the inside test below fails and the per-face test runs.
                double roomHeight = 0;
                foreach (WallFace face in room.WallFaces)
                {
                    if (face.Wall.Height > roomHeight)
                    {
                        roomHeight = face.Wall.Height;
                    }
                }

                // The camera is projected onto the floor surface. A projection inside the floor
                // area, with the camera no higher than the tallest wall, means the camera stands
                // in the room, so every wall stays visible and the empty list is returned.
                Point2D perp = room.Floor.Surface.Project(this.Location);
                if (room.Floor.Area.Contains(perp) && this.Height <= roomHeight)
                {
                    return result;
                }
            }

            foreach (WallFace wallFace in room.WallFaces)
            {
                double angle = directionToViewPoint.GetAngle(wallFace.Normal);
                // The test is |angle| > PI/2 + 0.001, so only faces whose normal makes more than a
                // right angle with the direction are hidden. Example: angle PI gives 0 < 1.5698,
                // so the wall is added; angle PI/2 gives 1.5708 < 1.5698, false, so the wall stays
                // visible.
                if (Math.PI - Math.Abs(angle) < Math.PI / 2 - 0.001)
                {
                    result.Add(wallFace.Wall);
                }
            }

            return result;
        }

        /// <summary>
        /// Saves ivisible objects for current floor, wall and walface
        /// </summary>
        /// <param name="level">level of invisible objects</param>
        public override void SaveInvisibleObjects(Level level)
        {
            // Replaces the base class's saved list with the walls hidden in the level's current
            // room. level must not be null, and a null CurrentRoom makes this class's
            // GetInvisibleObjects throw.
            this.m_savedInvisibleObjects.Clear();
            this.m_savedInvisibleObjects.AddRange(this.GetInvisibleObjects(level.CurrentRoom));
        }
        #endregion


        /// <summary>
        /// Returns the Y axis offset to get full view of a room
        /// </summary>
        /// <param name="roomSize">room side size</param>
        /// <param name="roomHeight">room height</param>
        /// <param name="viewSize">viewport size</param>
        /// <returns></returns>
        protected double GetOffsetY(double roomSize, double roomHeight, Size viewSize)
        {
            // An empty viewport yields no offset, which also avoids dividing by a zero height
            // below.
            if (viewSize.IsEmpty)
            {
                return 0;
            }

            // yviewRatio is viewport width per unit of room side, and xviewRatio is viewport
            // height per unit of room height.
            double yviewRatio = viewSize.Width / roomSize;
            double xviewRatio = viewSize.Height / roomHeight;

            double viewHeight = (float)viewSize.Width / (float)viewSize.Height;

            // The vertical scale is used when the room is taller than wide in a landscape or
            // square viewport, or when it is the smaller scale; otherwise the horizontal scale is
            // used. Example: viewport 800x600, side 400, height 250: yviewRatio 2, xviewRatio 2.4,
            // neither condition holds, so ratio is 2.
            double ratio = (roomSize < roomHeight && viewHeight >= 1) || xviewRatio < yviewRatio ?
                xviewRatio : yviewRatio;

            double centerViewpointHeight = DefaultCenterViewpointHeight;
            double nearDepth = MIN_NEAR_DISTANCE;

            // Camera height above the room's mid-height. The result negates it, scales it to
            // viewport pixels, and divides by the viewport height, by MIN_NEAR_DISTANCE and by tan
            // of half the view angle. FitToView and FitToInside compute Offset with the same
            // formula.
            double viewYOffset = (centerViewpointHeight - roomHeight / 2.0);
            return -viewYOffset * ratio / viewSize.Height / nearDepth / Math.Tan(this.AngleOfView / 2);
        }

        /// <summary>
        /// Gets Z axis location for perspective viewpoint
        /// </summary>
        /// <param name="roomSize">size of a room side</param>
        /// <param name="roomHeight">room height</param>
        /// <param name="viewSize">viewport size</param>
        /// <returns></returns>
        protected double GetAutoSideViewpointDistance(double roomSize, double roomHeight, Size viewSize)
        {
            // Passes this viewpoint's AngleOfView to the static overload.
            return AutoViewpoint.GetAutoSideViewpointDistance(roomSize, roomHeight, this.AngleOfView, viewSize);
        }

        /// <summary>
        /// Gets Z axis location for perspective viewpoint
        /// </summary>
        /// <param name="roomSize">size of a room side</param>
        /// <param name="roomHeight">room height</param>
        /// <param name="angleOfView">angle of view</param>
        /// <param name="viewSize">viewport size</param>
        /// <returns></returns>
        protected static double GetAutoSideViewpointDistance(double roomSize, double roomHeight, double angleOfView, Size viewSize)
        {
            // A span of size s exactly fills an angle of 2*alpha at distance s/2 * cot(alpha),
            // which is what the cos/sin quotient below computes.
            double alpha = angleOfView / 2.0;
            if (viewSize.IsEmpty)
            {
                // With no viewport, the larger of side and height is fitted. Example: AngleOfView
                // PI/2, room 400 by 250: cot(PI/4) = 1, so the distance is 400 * 1 / 2 = 200.
                return Math.Max(roomSize, roomHeight) * Math.Cos(alpha) / Math.Sin(alpha) / 2;
            }

            double viewRatio = (float)viewSize.Width / (float)viewSize.Height;
            double roomRatio = roomSize / roomHeight;
            // A room taller than wide in a landscape or square viewport is fitted by height with
            // no aspect correction. Any other room is fitted by side length, divided by the
            // smaller of the viewport and room aspect ratios.
            bool isVertical = roomSize < roomHeight && viewRatio >= 1;

            double distance =
                (isVertical ? roomHeight : roomSize) * Math.Cos(alpha) / Math.Sin(alpha) / 2;

            double axisRatio = isVertical ? 1 : Math.Min(viewRatio, roomRatio);

            // Example: viewport 800x600 (ratio 1.333), room 400 by 250 (ratio 1.6), AngleOfView
            // PI/2. The room is not vertical, distance is 200, axisRatio is 1.333, and the result
            // is 150.
            return distance / axisRatio;
        }

        /// <summary>
        /// Fits viewpoint view bounds to inner bounds of viewport and room
        /// </summary>
        /// <param name="room">current room</param>
        /// <param name="viewSize">viewport size</param>
        /// <param name="centering">whether to center perspective view or not</param>
        public bool FitToView(Room room, Size viewSize, bool centering)
        {
            // A viewport under one pixel in either direction is treated as square, so the
            // proportion never divides by zero.
            double viewportProportion =
                viewSize.Width < 1 || viewSize.Height < 1 ? (float)1 :
                (float)viewSize.Width / (float)viewSize.Height;

            // Converts AngleOfView into the half angle across the viewport width by scaling its
            // tangent with the aspect ratio. Example: AngleOfView PI/2, viewport 800x600: atan(1 *
            // 1.333) is about 0.927 rad, roughly 53.1 degrees.
            double halfViewAngle = Math.Atan(Math.Tan(this.AngleOfView / 2) * viewportProportion);
            double oppositeWidth = 0;

            /// get measurement data for current pan and half view angle
            Vector2D directionOfView = -Vector2D.OrtY.Rotate(this.Pan);
            // directionOfView is the negative Y axis rotated by Pan. cameraSidesDirection is its
            // normal, the axis along which lateral distances are measured and the camera is
            // shifted.
            Point2D loc = this.Location.ToPointXY();
            Vector2D cameraSidesDirection = directionOfView.Normal();
            // loc1 and loc2 are the chosen wall endpoints on the side v.Normal() points to and on
            // the other side. dleft and dleftInverse are their lateral distances from the view
            // axis; dright and drightInverse are their forward depths. A negative lateral value
            // means that side has no endpoint of its own and holds the negated lateral distance of
            // an endpoint from the opposite side.
            var data = GetMeasurementData(room, loc, directionOfView, halfViewAngle);
            Point2D loc1 = data.Item1;
            double dleft = data.Item2;
            double dright = data.Item3;
            Point2D loc2 = data.Item4;
            double dleftInverse = data.Item5;
            double drightInverse = data.Item6;
            bool isChanged = false;
            /// camera setup may be invalid:
            /// there are no walls between left and right lines of camera
            if (dleftInverse < 0)
            {
                // Neither side has an endpoint ahead of the camera, so no placement is possible
                // for this pan.
                if (dleft < 0)
                {
                    /// intersection between left direction line of camera and wall faces is empty
                    /// we can't calculate viewpoint for current view direction
                    return false;
                }
                /// shift camera location to the same distance from left and right faces
                dleft += dleftInverse;
                // Subtracting the negative dleftInverse moves the camera toward the normal side
                // onto the lateral line of the placeholder endpoint, and dleft shrinks by the same
                // amount. The span is raised to at least viewSize.Width, and the camera moves half
                // of it further so it sits midway. Example: placeholder 100 away, outer endpoint
                // 500, width 300: dleft becomes 400, and the camera moves 100, then 200 more.
                loc = loc - dleftInverse * cameraSidesDirection;

                /// redefine for camera moved
                drightInverse = loc2.Distance(loc);

                /// recalculate min view width
                if (dleft < viewSize.Width)
                {
                    dleft = viewSize.Width;
                }
                /// redefine for camera moved
                dleftInverse = (dleft) / 2;
                dleft = dleft - dleftInverse;
                loc = loc + dleftInverse * cameraSidesDirection;

                isChanged = true;
            }
            else if (dleft < 0)
            {
                /// move back camera
                dleftInverse += dleft;
                // Mirror of the branch above for the case where the normal side has no endpoint.
                // dleft is negative, so adding it moves the camera toward the other side, and the
                // span is then centred the same way.
                loc = loc + dleft * cameraSidesDirection;

                /// redefine new min view width
                dright = loc1.Distance(loc);

                /// recalculate min view width
                if (dleftInverse < viewSize.Width)
                {
                    dleftInverse = viewSize.Width;
                }
                /// center camera between left ans right faces point
                dleft = (dleftInverse) / 2;
                dleftInverse = dleftInverse - dleft;
                loc = loc - dleft * cameraSidesDirection;

                isChanged = true;
            }
            // After a shift, every distance is measured again from the new location; the values
            // adjusted above served only to move the camera.
            if (isChanged)
            {
                data = GetMeasurementData(room, loc, directionOfView, halfViewAngle);
                loc1 = data.Item1;
                dleft = data.Item2;
                dright = data.Item3;
                loc2 = data.Item4;
                dleftInverse = data.Item5;
                drightInverse = data.Item6;
            }

            // A side still without an endpoint after the shift means this direction cannot be
            // framed.
            if (dleftInverse < 0 || dleft < 0)
            {
                return false;
            }

            // target is a point on the view axis from which the camera is later placed a fixed
            // distance back. The branch below sets it either from the nearer side's depth or from
            // where the two view edges meet.
            var target = loc;
            if (!centering)
            {
                // Face and tile thickness at each chosen endpoint, searched among the visible
                // walls. A thickness above zero pulls the endpoint onto the tile surface.
                Tuple<ConstructionFace, double> leftTile =
                    AutoViewpoint.GetTileThicknessForFace(room, loc1, data.Item7);
                Tuple<ConstructionFace, double> rightTile =
                    AutoViewpoint.GetTileThicknessForFace(room, loc2, data.Item7);

                /// create camera sides streight line
                StreightLine2D cameraSides = new StreightLine2D(target, cameraSidesDirection);

                if (leftTile != null && leftTile.Item1 != null && leftTile.Item2 > 0)
                {
                    /// shift left face point from found wall to inner face
                    Vector2D leftTileFaceDirection = leftTile.Item1.GlobalDirection;
                    // The endpoint moves by the tile thickness along the negated normal of the
                    // face direction. Its depth and lateral distance are then re-measured against
                    // the sides line through target.
                    loc1 = loc1 - leftTile.Item2 * leftTileFaceDirection.Normal();

                    /// recalculate widths
                    Point2D prinv = cameraSides.Project(loc1);
                    dright = loc1.Distance(prinv);
                    dleft = target.Distance(prinv);
                }
                if (rightTile != null && rightTile.Item1 != null && rightTile.Item2 > 0)
                {
                    /// shift right face point from found wall to inner face
                    Vector2D rightTileFaceDirection = rightTile.Item1.GlobalDirection;
                    loc2 = loc2 - rightTile.Item2 * rightTileFaceDirection.Normal();

                    /// recalculate widths
                    Point2D prinv = cameraSides.Project(loc2);
                    drightInverse = loc2.Distance(prinv);
                    dleftInverse = target.Distance(prinv);
                }

                // The framed width is twice the smaller lateral distance, so the view stays
                // symmetric about the axis and does not reach past the nearer side.
                oppositeWidth = Math.Min(dleft, dleftInverse) * 2;

                /// use intersection between camera sides line and camera direction line 
                /// instead center of camera distance between left and right faces
                target = loc + directionOfView * (dleft < dleftInverse ? dright : drightInverse);

                /// apply equal angles
                double viewportProportion2 = viewportProportion;

                // na is cot of half the view angle. w2 is the distance that fits the framed width,
                // corrected by the aspect ratio, and w3 is the distance that fits the room height.
                // The smaller one gives the trial camera point cameraLocation1.
                double na = Math.Cos(AngleOfView / 2) / Math.Sin(AngleOfView / 2);

                double w2 = oppositeWidth * na / 2;
                w2 /= viewportProportion2;
                double w3 = room.Height * na / 2;
                if (w3 < w2)
                {
                    w2 = w3;
                }

                Point2D cameraLocation1 = target - directionOfView * w2;
                // If the far side's endpoint already lies within the half width angle as seen from
                // the trial point, target moves to that endpoint's depth. When the two endpoint
                // depths differ by 500 or more, the framed width also widens to twice the far
                // side's lateral distance.
                if (dleft < dleftInverse)
                {
                    Vector2D cameraPointToFace = new Vector2D(cameraLocation1, loc2);
                    double angle = cameraPointToFace.GetAngle(directionOfView) * 180 / Math.PI;
                    double viewAngle = halfViewAngle * 180 / Math.PI;
                    if (angle < viewAngle)
                    {
                        if (Math.Abs(dright - drightInverse) < 500)
                        {
                            target = loc + directionOfView * (drightInverse);
                        }
                        else
                        {
                            oppositeWidth = dleftInverse * 2;
                            target = loc + directionOfView * (drightInverse);
                        }
                    }
                }
                else
                {
                    // Mirror for the case where the other side is nearer: loc1 is tested, and its
                    // depth dright and lateral dleft are used.
                    Vector2D cameraPointToFace = new Vector2D(cameraLocation1, loc1);
                    double angle = directionOfView.GetAngle(cameraPointToFace) * 180 / Math.PI;
                    double viewAngle = halfViewAngle * 180 / Math.PI;
                    if (angle < viewAngle)
                    {
                        if (Math.Abs(dright - drightInverse) < 500)
                        {
                            target = loc + directionOfView * (dright);
                        }
                        else
                        {
                            oppositeWidth = dleft * 2;
                            target = loc + directionOfView * (dright);
                        }
                    }
                }
            }
            else
            {
                // Centering branch: the view edge directions are the axis rotated by minus and
                // plus the half width angle. Lines through the tile-adjusted endpoints along them
                // cross at target, the apex from which both endpoints lie on the view edges.
                var leftR = directionOfView.Rotate(-halfViewAngle);
                var rightR = directionOfView.Rotate(halfViewAngle);

                Tuple<ConstructionFace, double> leftTile =
                    AutoViewpoint.GetTileThicknessForFace(room, loc1, data.Item7);
                Tuple<ConstructionFace, double> rightTile =
                    AutoViewpoint.GetTileThicknessForFace(room, loc2, data.Item7);

                if (leftTile != null && leftTile.Item1 != null && leftTile.Item2 > 0)
                {
                    /// shift left face point from found wall to inner face
                    Vector2D leftTileFaceDirection = leftTile.Item1.GlobalDirection;
                    loc1 = loc1 - leftTile.Item2 * leftTileFaceDirection.Normal();
                }
                if (rightTile != null && rightTile.Item1 != null && rightTile.Item2 > 0)
                {
                    /// shift right face point from found wall to inner face
                    Vector2D rightTileFaceDirection = rightTile.Item1.GlobalDirection;
                    loc2 = loc2 - rightTile.Item2 * rightTileFaceDirection.Normal();
                }

                StreightLine2D l1 = new StreightLine2D(loc1, leftR);
                StreightLine2D l2 = new StreightLine2D(loc2, rightR);

                target = l1.AbsoluteCross(l2);

                // Lateral distances and depths are measured again along the sides line through
                // this apex.
                StreightLine2D l3 = new StreightLine2D(target, cameraSidesDirection);

                Point2D intersection = l3.Project(loc1);
                dright = loc1.Distance(intersection);
                dleft = target.Distance(intersection);

                intersection = l3.Project(loc2);
                drightInverse = loc2.Distance(intersection);
                dleftInverse = target.Distance(intersection);

                var d = dleft < dleftInverse ? dright : drightInverse;

                // target moves forward to the depth of the endpoint with the smaller lateral
                // distance, and the framed width is twice that distance, as in the other branch.
                target += directionOfView * d;
                oppositeWidth = Math.Min(dleft, dleftInverse) * 2;
            }

            /// apply equal angles
            double viewportProportion3 = viewportProportion;

            /// if viewport is vertical convert horizontal axis to vertical by divine to viewportProportion
            

            halfViewAngle = AngleOfView / 2;
            // halfViewAngle now holds half of AngleOfView again, not the width angle. w is the
            // distance that fits oppositeWidth, and preciseW divides out the aspect ratio.
            // Example: oppositeWidth 400, AngleOfView PI/2, viewport 800x600: w is 200 and
            // preciseW is 150, so the camera stands 150 behind target with Z unchanged.
            double w = oppositeWidth * Math.Cos(halfViewAngle) / Math.Sin(halfViewAngle) / 2;
            double preciseW = w / viewportProportion3;

            Location = new Point3D(target - directionOfView * preciseW, this.Location.Z);
            this.Tilt = 0;

            /// calculate vertical offset regarding tile thickness for floor
            double tileThickness = AutoViewpoint.GetTileThicknessForFloor(
                room.Floor.TopFace ?? room.Floor.BottomFace);
            // room.Floor must not be null here. The floor's thickest tile, from the top face or
            // else the bottom face, is taken off the usable room height.
            double roomHeight = room.Height - tileThickness;

            double ratio = viewSize.Width / oppositeWidth;
            double yCoeff = viewSize.Height / roomHeight;

            // Camera height above the middle of the height left above the floor tiles; it drives
            // Offset through the formula also used in GetOffsetY.
            double wvert = this.Location.Z - tileThickness - roomHeight / 2;

            w = roomHeight * Math.Cos(halfViewAngle) / Math.Sin(halfViewAngle) / 2;
            // w is the distance that fits the room height. When it exceeds preciseW, the width
            // limits the view and the camera stays; Offset uses the width scale if the framed
            // width exceeds the viewport width, else the height scale. Otherwise the camera moves
            // forward by preciseW - w to the height-fitting distance, and Offset uses the height
            // scale.
            if (w > preciseW)
            {
                if (oppositeWidth > viewSize.Width)
                {
                    Offset = -wvert * ratio / viewSize.Height / MIN_NEAR_DISTANCE / Math.Tan(halfViewAngle);

                }
                else
                {
                    Offset = -wvert * yCoeff / viewSize.Height / MIN_NEAR_DISTANCE / Math.Tan(halfViewAngle);
                }
            }
            else
            {
                Location = new Point3D((this.Location.ToPointXY() + directionOfView * (preciseW - w)), this.Location.Z);
                Offset = -wvert * yCoeff / viewSize.Height / MIN_NEAR_DISTANCE / Math.Tan(halfViewAngle);
            }

            // A degenerate viewport clears Offset, because the scales above were divided by its
            // size.
            if (viewSize.Width < 1 || viewSize.Height < 1)
            {
                Offset = 0;
            }

            // Runs last, so a camera that ends inside a mural or room object footprint is pushed
            // forward along the view direction.
            CheckLocation(room, directionOfView);
            return true;
        }

        /// <summary>
        /// Acts only when the camera's XY lies inside the floor region. Murals are checked before
        /// room objects, and the first element containing the camera moves it and ends the search,
        /// so at most one shift happens.
        /// </summary>
        private void CheckLocation(Room room, Vector2D v)
        {
            var loc = this.Location.ToPointXY();
            if (room.Floor.Surface.MainRegion.Area.Contains(loc))
            {
                foreach (var item in room.Murals)
                {
                    if (this.CheckLocation(item, loc, v))
                    {
                        return;
                    }
                }
                foreach (var item in room.RoomObjects)
                {
                    if (this.CheckLocation(item, loc, v))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// An element counts only if the camera Z lies between its connector Z and that plus
        /// Height, and its ground shape contains the camera point. The camera then moves along v by
        /// 100 plus the distance to where the forward ray leaves the element's rectangle.
        /// </summary>
        private bool CheckLocation(RoomElement element, Point2D loc, Vector2D v)
        {
            double z = element.GlobalConnector.Location.Z;
            if (z > this.Location.Z || z + element.Height < this.Location.Z)
            {
                return false;
            }

            if (!element.GetShapeOnGround().Contains(loc))
            {
                return false;
            }

            Location = new Point3D(loc + (100 + GetShiftFromObject(element, loc, v)) * v, this.Location.Z);
            return true;
        }
        private double GetShiftFromObject(RoomElement roomObject, Point2D loc, Vector2D v)
        {
            // A segment of length 1e8 along v starts at the camera. The object's rectangle corners
            // are its 2D matrix applied to (0,0), (Width,0), (0,Thickness) and (Width,Thickness).
            Segment2D baseSegment = new Segment2D(loc, 1e8 * v);
            AffineTransform matrix = roomObject.GetMatrix2D();
            Point2D p1 = matrix.Transform(Point2D.Zero);
            Point2D p2 = matrix.Transform(new Point2D(roomObject.Width, 0));
            Point2D p3 = matrix.Transform(new Point2D(0, roomObject.Thickness));
            Point2D p4 = matrix.Transform(new Point2D(roomObject.Width, roomObject.Thickness));
            Point2D intersecttion;
            // Edges are tested in this order and the first crossing's distance is returned. The
            // result is 0 when the ray crosses none, which leaves only the caller's fixed 100.
            if (new Segment2D(p1, p2).CrossedWith(baseSegment, out intersecttion, true))
            {
                return intersecttion.Distance(loc);
            }
            if (new Segment2D(p2, p4).CrossedWith(baseSegment, out intersecttion, true))
            {
                return intersecttion.Distance(loc);
            }
            if (new Segment2D(p4, p3).CrossedWith(baseSegment, out intersecttion, true))
            {
                return intersecttion.Distance(loc);
            }
            if (new Segment2D(p3, p1).CrossedWith(baseSegment, out intersecttion, true))
            {
                return intersecttion.Distance(loc);
            }
            return 0;
        }
        /// <summary>
        /// Places the camera 100 past the nearest wall face crossed by a segment of length 1e6 from
        /// loc along v, then pushes it out of objects, levels it and sets Offset. Returns false,
        /// leaving the viewpoint unchanged, when no face is crossed.
        /// </summary>
        private bool FitToInside(Size viewSize, Room room, Point2D loc, Vector2D v)
        {
            // -1 marks that no crossing has been found yet. The first crossing seeds min, and
            // later ones replace it only when nearer.
            double min = -1;
            Segment2D baseSegment = new Segment2D(loc, 1e6 * v);
            foreach (var wallFace in room.WallFaces)
            {
                Point2D inter = Point2D.NaN;
                Point2D p1 = wallFace.GlobalStartPoint;
                Point2D p2 = wallFace.GlobalEndPoint;
                Segment2D current = new Segment2D(p1, p2);
                if (!baseSegment.CrossedWith(current, out inter, true))
                {
                    continue;
                }
                double dv = inter.Distance(loc);
                if (min < 0)
                {
                    min = dv;
                    continue;
                }
                if (min > dv)
                {
                    min = dv;
                    continue;
                }
            }
            // A crossing exactly at loc leaves min at 0, which counts as no crossing.
            if (min > 0)
            {
                // Moving along v by min + 100 puts the camera 100 beyond the nearest crossing.
                this.Location = new Point3D(loc + v * (min + 100), this.Location.Z);
                this.CheckLocation(room, v);
                this.Tilt = 0;

                /// calculate vertical offset
                double yoffset = DefaultCenterViewpointHeight - room.Height / 2;
                // For a non-zero viewport height, yc / viewSize.Height reduces to 1 / room.Height,
                // so this Offset depends on the room height, the default centre height and the
                // view angle only.
                double yc = ((double)viewSize.Height) / room.Height;
                this.Offset =
                  -yoffset * yc / viewSize.Height / MIN_NEAR_DISTANCE / Math.Tan(this.AngleOfView / 2);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs CheckPoint on both endpoints of each visible face, accumulating one endpoint per
        /// side in the ref variables. Depths start at MaxValue and lateral distances at MinValue,
        /// so the first endpoint on a side replaces them. A side with no endpoint of its own gets a
        /// negated distance from the other side, or stays NaN and MinValue when no endpoint lies
        /// ahead.
        /// </summary>
        private Tuple<Point2D, double, double, Point2D, double, double, List<WallFace>> GetMeasurementData(Room room, Point2D loc, Vector2D v, double halfViewAngle)
        {
            /// line forward
            StreightLine2D line = new StreightLine2D(loc, v);
            Vector2D vv = v.Normal();
            /// line perpendicular to forward line
            StreightLine2D sline = new StreightLine2D(loc, vv);
            Point2D loc1 = Point2D.NaN;
            double dleft = double.MinValue;
            double hleft = double.MaxValue;
            Point2D loc2 = Point2D.NaN;
            double dright = double.MinValue;
            double hright = double.MaxValue;

            var visibleWalls = this.GetVisibleWalls(room, loc, v, halfViewAngle);
            /// calculate left and right wall points for current pan and viewport angle 
            foreach (WallFace wall in visibleWalls)
            {
                Point2D p1 = wall.GlobalStartPoint;
                Point2D p2 = wall.GlobalEndPoint;

                CheckPoint(p1, loc, v, ref loc1, ref dleft, ref hleft, ref loc2, ref dright, ref hright);
                CheckPoint(p2, loc, v, ref loc1, ref dleft, ref hleft, ref loc2, ref dright, ref hright);
            }
            return new Tuple<Point2D, double, double, Point2D, double, double, List<WallFace>>(
                loc1, dleft, hleft, loc2, dright, hright, visibleWalls);
        }

        /// <summary>
        /// Returns the faces used for framing. Faces whose unit perpendicular has a dot product of
        /// -0.001 or more with v are kept without tests. The others are dropped when they cross the
        /// forward ray, when a view edge meets their line ahead with the camera-to-crossing vector
        /// opposing the face direction, or by the distance filter below.
        /// </summary>
        private List<WallFace> GetVisibleWalls(Room room, Point2D loc, Vector2D v, double halfViewAngle)
        {
            List<WallFace> visibleWalls = new List<WallFace>();
            /// line forward
            StreightLine2D forward = new StreightLine2D(loc, v);
            /// line perpendicular to forward line
            StreightLine2D sline = new StreightLine2D(loc, v.Normal());
            /// bounds for visibility
            Segment2D vbounds = new Segment2D(loc, v * 1e8);
            Vector2D v1 = v.Rotate(halfViewAngle);
            Vector2D v2 = v.Rotate(-halfViewAngle);
            /// lines for visibilities
            StreightLine2D sline1 = new StreightLine2D(loc, v1);
            StreightLine2D sline2 = new StreightLine2D(loc, v2);
            foreach (WallFace wall in room.WallFaces)
            {
                /// face coordinates
                Point2D p1 = wall.GlobalStartPoint;
                Point2D p2 = wall.GlobalEndPoint;

                /// normal to face
                Vector2D faceNormal = new Vector2D(p1, p2);
                Vector2D faceNormal2 = faceNormal.Normal();
                faceNormal2.Normalize();

                /// check for visibility
                double cosa = v * faceNormal2;

                /// true by default
                bool add = true;

                /// check for angle between camera and face normal
                /// do not visibile back faces and face wich crossed with camera bounds lines
                if (Math.Abs(cosa) > 0.001 && cosa < 0)
                {
                    /// face segment
                    Segment2D faceSegment = new Segment2D(p1, p2);
                    /// face line
                    StreightLine2D faceLine = new StreightLine2D(p1, p2);
                    /// face should not be crossed with camera bounds
                    if (faceSegment.CrossedWith(vbounds))
                    {
                        continue;
                    }
                    /// calculate intersection between face line with camera bounds line
                    Point2D cr = Point2D.NaN;
                    /// check for left

                    if (faceLine.AbsoluteCross(sline1, out cr))
                    {
                        // Only a crossing ahead along the view edge matters. A crossing between
                        // the face endpoints, where the vectors to the two endpoints oppose,
                        // clears add. That only skips the distance filter below; the face is still
                        // added.
                        double angle = v1 * new Vector2D(loc, cr);
                        if (angle > 0)
                        {
                            /// false if face is hide behind camera
                            if (faceNormal * new Vector2D(loc, cr) < 0)
                            {
                                continue;
                            }
                            /// true if face is not object element and not room side and 0 or negative angle between normal and view direction
                            if (new Vector2D(p1, cr) * new Vector2D(p2, cr) <= 0)
                            {
                                /// wall is not visible by camera
                                add = false;
                            }
                        }
                    }
                    /// check for right
                    if (faceLine.AbsoluteCross(sline2, out cr))
                    {
                        // Same tests along the other view edge.
                        double angle = v2 * new Vector2D(loc, cr);
                        if (angle > 0)
                        {
                            if (faceNormal * new Vector2D(loc, cr) < 0)
                            {
                                continue;
                            }
                            if (new Vector2D(p1, cr) * new Vector2D(p2, cr) <= 0)
                            {
                                add = false;
                            }
                        }
                    }
                    if (add)
                    {
                        /// project line end points to viewing direction line
                        Point2D ip1 = forward.Project(p1);
                        Point2D ip2 = forward.Project(p2);

                        /// amount pixels around of wall
                        double ti11 = ip1.Distance(p1);
                        double ti12 = ip2.Distance(p2);

                        /// remove not visible objects with large bounds
                        {
                            /// horisontal and vertical distances from camera to to wall
                            Point2D lippp = faceLine.Project(loc);
                            double llLen = lippp.Distance(loc);
                            /// wall minimum is more 1 meter
                            if (Math.Min(ti11, ti12) > 1000 && llLen > 300)
                            {
                                /// distance to wall is more 30 cm
                                Point2D lpp = forward.AbsoluteCross(faceLine);
                                /// and maximum distance to wall is more 5 meters
                                double lpLen = lpp.IsNaN() ? 0 : lpp.Distance(loc);
                                if (lpLen < 1500)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                }
                visibleWalls.Add(wall);
            }
            return visibleWalls;
        }

        /// <summary>
        /// Folds one wall endpoint into the running choice. Points behind the camera are ignored.
        /// Projecting the point onto the sideways line through the camera gives d, its lateral
        /// distance, and h, its depth. The side is the one v.Normal() points to, named left, or the
        /// other.
        /// </summary>
        private void CheckPoint(
            Point2D origin,
            Point2D cameraLoc,
            Vector2D v,
            ref Point2D pLeft,
            ref double dLeftMax,
            ref double hLeftMin,
            ref Point2D pRight,
            ref double dRightMax,
            ref double hRightMin)
        {
            /// point behind
            if (v * new Vector2D(cameraLoc, origin) < 0)
            {
                return;
            }
            Vector2D sv = v.Normal();
            StreightLine2D sline = new StreightLine2D(cameraLoc, sv);
            Point2D inter = sline.Project(origin);
            if (!inter.IsNaN())
            {
                bool isNearestLeft = false;
                bool isNearestRight = false;
                double d = inter.Distance(cameraLoc);
                double h = inter.Distance(origin);
                if (new Vector2D(cameraLoc, inter) * sv > 0)
                {
                    // A side is taken over when empty or holding a negative placeholder.
                    // Otherwise, lateral distances within 1 keep the shallower point, depths
                    // within 1 keep the wider point, and in other cases the shallower point wins.
                    // Example: stored d 300, h 800; a new point with d 500, h 600 replaces it,
                    // while one with d 500, h 900 does not.
                    if (pLeft.IsNaN() || dLeftMax < 0)
                    {
                        isNearestLeft = true;
                    }
                    else
                    {
                        if (Math.Abs(d - dLeftMax) < 1)
                        {
                            if (hLeftMin > h)
                            {
                                isNearestLeft = true;
                            }
                        }
                        else if (Math.Abs(h - hLeftMin) < 1)
                        {
                            if (d > dLeftMax)
                            {
                                isNearestLeft = true;
                            }
                        }

                        else if (h < hLeftMin)
                        {
                            isNearestLeft = true;
                        }
                    }
                    if (isNearestLeft)
                    {
                        pLeft = origin;
                        dLeftMax = d;
                        hLeftMin = h;
                    }

                    // While the right side has no point of its own, it holds this left point as a
                    // negated lateral distance, keeping the one nearest the axis: a smaller d
                    // gives a larger -d. Near ties within 1 compare the stored point's distance
                    // from this projection with h.
                    if (dRightMax < 0)
                    {
                        if (Math.Abs(dRightMax + d) < 1)
                        {
                            if (inter.Distance(pRight) > h)
                            {
                                pRight = origin;
                                dRightMax = -d;
                            }
                        }
                        else if (dRightMax < -d)
                        {
                            pRight = origin;
                            dRightMax = -d;
                        }
                    }
                }
                else
                {
                    // Mirror of the left-side rules for points on the other side, including the
                    // placeholder kept in the left slot.
                    if (pRight.IsNaN() || dRightMax < 0)
                    {
                        isNearestRight = true;
                    }
                    else
                    {
                        if (Math.Abs(d - dRightMax) < 1)
                        {
                            if (hRightMin > h)
                            {
                                isNearestRight = true;
                            }
                        }
                        else if (Math.Abs(hRightMin - h) < 1)
                        {
                            if (d > dRightMax)
                            {
                                isNearestRight = true;
                            }
                        }
                        else if (hRightMin > h)
                        {
                            isNearestRight = true;
                        }
                    }
                    if (isNearestRight)
                    {
                        pRight = origin;
                        dRightMax = d;
                        hRightMin = h;
                    }
                    if (dLeftMax < 0)
                    {
                        if (Math.Abs(dLeftMax + d) < 1)
                        {
                            if (inter.Distance(pLeft) > h)
                            {
                                pLeft = origin;
                                dLeftMax = -d;
                            }
                        }
                        else if (dLeftMax < -d)
                        {
                            pLeft = origin;
                            dLeftMax = -d;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets viewpoint height for side view
        /// </summary>
        /// <param name="room">current room</param>
        /// <param name="viewSize">viewport size</param>
        /// <returns></returns>
        protected static double GetAutoSideViewpointViewHeight(Room room, Size viewSize)
        {
            // The level floor's mounting height plus half the level height when there is no
            // viewport, else plus the default centre viewpoint height. room.Level and its Floor
            // must not be null.
            return room.Level.Floor.MountingHeight +
                (viewSize.IsEmpty ? room.Level.Height / 2 : DefaultCenterViewpointHeight);
        }

        /// <summary>
        /// Calculates rectangle bounds where you can move camera along floor
        /// </summary>
        /// <param name="room"></param>
        /// <param name="includeSidesTileThickness">whether to cut bounds by half tiles thickness or not</param>
        /// <returns></returns>
        protected static Rectangle2D GetFloorInnerBounds(Room room, bool includeSidesTileThickness = false)
        {
            // Straight faces, with NaN Radius, add their endpoints. Curved faces add the corners
            // of their shape's bounding box, so arcs bulging past their endpoints are included.
            Point2DCollection points = new Point2DCollection();

            foreach (WallFace wallface in room.WallFaces)
            {
                if (double.IsNaN(wallface.Wall.Radius))
                {
                    points.Add(wallface.GlobalStartPoint);
                    points.Add(wallface.GlobalEndPoint);
                }
                else
                {
                    points.AddRange(wallface.Shape.GetBounds().GetBoundPoints());
                }
            }

            double minX = points.GetMinX();
            double minY = points.GetMinY();
            double maxX = points.GetMaxX();
            double maxY = points.GetMaxY();

            // Axis-aligned box of all collected points. With includeSidesTileThickness it is
            // shrunk by wall tile thickness.
            Rectangle2D innerBoundsFromTopView = new Rectangle2D(minX, minY, maxX - minX, maxY - minY);

            if (!includeSidesTileThickness)
            {
                return innerBoundsFromTopView;
            }

            return GetFloorInnerBoundsFromTop(room, innerBoundsFromTopView);
        }
        /// <summary>
        /// Calculates rectangle bounds where you can move camera along floor
        /// </summary>
        /// <param name="room">room</param>
        /// <param name="bounds">floor bounds from top view</param>
        /// <returns></returns>
        protected static Rectangle2D GetFloorInnerBoundsFromTop(Room room, Rectangle2D bounds)
        {
            // Shrinks the box by tile thickness on each side: doffset for min X, rOffset for max
            // X, tlOffset for min Y and trOffset for max Y, each the largest found. A face is
            // matched to a side by its start point only, within 0.001. Example: box 0..400 by
            // 0..300 with offsets 1, 2, 0.5 and 0 gives (1, 0.5, 397, 299.5).
            double minX = bounds.MinX;
            double minY = bounds.MinY;
            double maxX = bounds.MaxX;
            double maxY = bounds.MaxY;

            double doffset = 0, tlOffset = 0, rOffset = 0, trOffset = 0;
            double precision = 0.001;

            double roomHeight = room.Height;
            // Per-face thickness cache shared with GetCrossForFacesWithTile, which adds the faces
            // it computes, so each face is measured once.
            Dictionary<ConstructionFace, double> data = new Dictionary<ConstructionFace, double>();

            foreach (WallFace wfc in room.WallFaces)
            {
                // Only tiles reaching within MIN_NEAR_DISTANCE of the room height count; see
                // GetTileThicknessForTopView.
                double offset = GetTileThicknessForTopView(wfc, roomHeight);
                if (!data.ContainsKey(wfc))
                {
                    data.Add(wfc, offset);
                }

                Point2D p1 = wfc.GlobalStartPoint;
                Point2D p2 = wfc.GlobalEndPoint;

                #region left
                // Start point on the min X side: a vertical face adds its own thickness to
                // doffset. A horizontal face there is a corner face and feeds the min or max Y
                // offset instead.
                if (Math.Abs(p1.X - minX) < precision)
                {
                    /// vertical wall    
                    if (Math.Abs(p1.X - p2.X) < precision)
                    {
                        /// check previous and next constructions tile offset
                        if (doffset < offset)
                        {
                            doffset = offset;
                        }
                    }
                    else
                     /// check intersection between inner wall faces lines with minimum X bound line
                    if (Math.Abs(p1.Y - p2.Y) < precision)
                    {
                        if (Math.Abs(p1.Y - minY) < precision)
                        {
                            if (tlOffset < offset)
                            {
                                tlOffset = offset;
                            }
                        }
                        else if (Math.Abs(p1.Y - maxY) < precision)
                        {
                            if (trOffset < offset)
                            {
                                trOffset = offset;
                            }
                        }
                    }
                    else
                    {
                        // Slanted face: its line is moved by its thickness along the negated
                        // normal of its direction and crossed with the adjacent face's line, moved
                        // by that face's thickness. The gap in X between minX and the crossing
                        // becomes the offset.
                        Vector2D p12dir = new Vector2D(p1, p2);
                        p12dir.Normalize();
                        Vector2D insideBy12 = -p12dir.Normal();
                        StreightLine2D sl1 = new StreightLine2D(p1 + offset * insideBy12, p2 + offset * insideBy12);
                        Point2D pp1 = Point2D.NaN;

                        /// check right linked construction
                        WallFace prevwfc = wfc.PrevInRoom;
                        if (prevwfc != null)
                        {
                            pp1 = GetCrossForFacesWithTile(sl1, p1, prevwfc, data, roomHeight);
                            if (!pp1.IsNaN())
                            {
                                double small = Math.Abs(minX - pp1.X);
                                if (doffset < small)
                                {
                                    doffset = small;
                                }
                            }
                        }
                        // The next face is tried only when the previous face is missing or gave no
                        // crossing.
                        if (pp1.IsNaN())
                        {
                            WallFace nextwfc = wfc.NextInRoom;
                            if (nextwfc != null)
                            {
                                pp1 = GetCrossForFacesWithTile(sl1, p1, nextwfc, data, roomHeight);
                                if (!pp1.IsNaN())
                                {
                                    double small = Math.Abs(minX - pp1.X);
                                    if (doffset < small)
                                    {
                                        doffset = small;
                                    }
                                    // A crossing found through the next face ends the work for
                                    // this face, so it is not tested against the remaining sides.
                                    continue;
                                }
                            }
                        }
                    }
                }

                #endregion

                #region right
                // Same rules for the max X side, feeding rOffset.
                if (Math.Abs(p1.X - maxX) < precision)
                {
                    /// vertical wall    
                    if (Math.Abs(p1.X - p2.X) < precision)
                    {
                        /// check previous and next constructions tile offset
                        if (rOffset < offset)
                        {
                            rOffset = offset;
                        }
                    }
                    else
                     /// check intersection between inner wall faces lines with minimum X bound line
                    if (Math.Abs(p1.Y - p2.Y) < precision)
                    {
                        if (Math.Abs(p1.Y - minY) < precision)
                        {
                            if (tlOffset < offset)
                            {
                                tlOffset = offset;
                            }
                        }
                        else if (Math.Abs(p1.Y - maxY) < precision)
                        {
                            if (trOffset < offset)
                            {
                                trOffset = offset;
                            }
                        }
                    }
                    else
                    {
                        Vector2D p12dir = new Vector2D(p1, p2);
                        p12dir.Normalize();
                        Vector2D insideBy12 = -p12dir.Normal();
                        StreightLine2D sl1 = new StreightLine2D(p1 + offset * insideBy12, p2 + offset * insideBy12);
                        Point2D pp1 = Point2D.NaN;

                        /// check right linked construction
                        if (wfc.PrevInRoom != null)
                        {
                            pp1 = GetCrossForFacesWithTile(sl1, p1, wfc.PrevInRoom, data, roomHeight);
                            if (!pp1.IsNaN())
                            {
                                double small = Math.Abs(maxX - pp1.X);
                                if (rOffset < small)
                                {
                                    rOffset = small;
                                }
                            }
                        }
                        if (pp1.IsNaN())
                        {
                            if (wfc.NextInRoom != null)
                            {
                                pp1 = GetCrossForFacesWithTile(sl1, p1, wfc.NextInRoom, data, roomHeight);
                                if (!pp1.IsNaN())
                                {
                                    double small = Math.Abs(maxX - pp1.X);
                                    if (rOffset < small)
                                    {
                                        rOffset = small;
                                    }
                                    continue;
                                }
                            }
                        }
                    }
                }
                #endregion

                #region bottom
                // Start point on the min Y side: vertical faces feed the X offset of whichever X
                // bound they lie on, and horizontal faces feed tlOffset. Slanted ones feed
                // tlOffset from the gap in Y to the crossing.
                if (Math.Abs(p1.Y - minY) < precision)
                {
                    /// vertical wall    
                    if (Math.Abs(p1.X - p2.X) < precision)
                    {
                        /// check previous and next constructions tile offset
                        if (Math.Abs(p1.X - minX) < precision)
                        {
                            if (doffset < offset)
                            {
                                doffset = offset;
                            }
                        }
                        else if (Math.Abs(p1.X - maxX) < precision)
                        {
                            if (rOffset < offset)
                            {
                                rOffset = offset;
                            }
                        }
                    }
                    else
                    /// check intersection between inner wall faces lines with minimum X bound line
                    if (Math.Abs(p1.Y - p2.Y) < precision)
                    {
                        if (tlOffset < offset)
                        {
                            tlOffset = offset;
                        }
                    }
                    else
                    {
                        Vector2D p12dir = new Vector2D(p1, p2);
                        p12dir.Normalize();
                        Vector2D insideBy12 = -p12dir.Normal();
                        StreightLine2D sl1 = new StreightLine2D(p1 + offset * insideBy12, p2 + offset * insideBy12);
                        Point2D pp1 = Point2D.NaN;

                        /// check right linked construction
                        if (wfc.PrevInRoom != null)
                        {
                            pp1 = GetCrossForFacesWithTile(sl1, p1, wfc.PrevInRoom, data, roomHeight);
                            if (!pp1.IsNaN())
                            {
                                double small = Math.Abs(minY - pp1.Y);
                                if (tlOffset < small)
                                {
                                    tlOffset = small;
                                }
                            }
                        }
                        if (pp1.IsNaN())
                        {
                            if (wfc.NextInRoom != null)
                            {
                                pp1 = GetCrossForFacesWithTile(sl1, p1, wfc.NextInRoom, data, roomHeight);
                                if (!pp1.IsNaN())
                                {
                                    double small = Math.Abs(minY - pp1.Y);
                                    if (tlOffset < small)
                                    {
                                        tlOffset = small;
                                    }
                                    continue;
                                }
                            }
                        }
                    }
                }
                #endregion

                #region top
                // Start point on the max Y side, feeding trOffset the same way. A vertical face
                // ends the work for this face after its X offset.
                if (Math.Abs(p1.Y - maxY) < precision)
                {
                    /// vertical wall    
                    if (Math.Abs(p1.X - p2.X) < precision)
                    {
                        /// check previous and next constructions tile offset
                        if (Math.Abs(p1.X - minX) < precision)
                        {
                            if (doffset < offset)
                            {
                                doffset = offset;
                            }
                        }
                        else if (Math.Abs(p1.X - maxX) < precision)
                        {
                            if (rOffset < offset)
                            {
                                rOffset = offset;
                            }
                        }
                        continue;
                    }
                    else
                    /// check intersection between inner wall faces lines with minimum X bound line
                    if (Math.Abs(p1.Y - p2.Y) < precision)
                    {
                        if (trOffset < offset)
                        {
                            trOffset = offset;
                        }
                    }
                    else
                    {
                        Vector2D p12dir = new Vector2D(p1, p2);
                        p12dir.Normalize();
                        Vector2D insideBy12 = -p12dir.Normal();
                        StreightLine2D sl1 = new StreightLine2D(p1 + offset * insideBy12, p2 + offset * insideBy12);
                        Point2D pp1 = Point2D.NaN;

                        /// check right linked construction
                        if (wfc.PrevInRoom != null)
                        {
                            pp1 = GetCrossForFacesWithTile(sl1, p1, wfc.PrevInRoom, data, roomHeight);
                            if (!pp1.IsNaN())
                            {
                                double small = Math.Abs(maxY - pp1.Y);
                                if (trOffset < small)
                                {
                                    trOffset = small;
                                }
                            }
                        }
                        if (pp1.IsNaN())
                        {
                            if (wfc.NextInRoom != null)
                            {
                                pp1 = GetCrossForFacesWithTile(sl1, p1, wfc.NextInRoom, data, roomHeight);
                                if (!pp1.IsNaN())
                                {
                                    double small = Math.Abs(maxY - pp1.Y);
                                    if (trOffset < small)
                                    {
                                        trOffset = small;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            // Each side moves in by its offset, and width and height shrink by both opposite
            // offsets.
            return new Rectangle2D(minX + doffset, minY + tlOffset, maxX - minX - doffset - rOffset, maxY - minY - tlOffset - trOffset);
        }

        /// <summary>
        /// Returns NaN unless face2 has an endpoint within 0.001 of p. Otherwise face2's thickness
        /// comes from the cache, or is computed and stored there. face2's line is then moved by
        /// that thickness along its negated normal, and its crossing with line1 is returned.
        /// </summary>
        private static Point2D GetCrossForFacesWithTile(
            StreightLine2D line1,
            Point2D p,
            WallFace face2,
            Dictionary<ConstructionFace, double> data,
            double h)
        {
            double precision = 0.001;
            Point2D p1 = face2.GlobalStartPoint;
            Point2D p2 = face2.GlobalEndPoint;
            if (p1.Equals(p, precision) || p2.Equals(p, precision))
            {
                double pr1 = 0;
                if (data.ContainsKey(face2))
                {
                    pr1 = data[face2];
                }
                else
                {
                    pr1 = GetTileThicknessForTopView(face2, h);
                    data.Add(face2, pr1);
                }

                Vector2D p12dir = new Vector2D(p1, p2);
                p12dir.Normalize();
                Vector2D inside12 = -p12dir.Normal();
                StreightLine2D sl2 = new StreightLine2D(p1 + pr1 * inside12, p2 + pr1 * inside12);
                return line1.AbsoluteCross(sl2);
            }
            return Point2D.NaN;
        }

        /// <summary>
        /// Largest main tile thickness among the face's tiled regions whose area reaches above h -
        /// MIN_NEAR_DISTANCE, so only tiling near the top of the wall counts; 0 when there is none.
        /// Example: with h 250, a region topping at 220 counts and one at 180 does not.
        /// </summary>
        private static double GetTileThicknessForTopView(ConstructionFace face, double h)
        {
            double offset = 0;
            foreach (Region r in face.Surface.MainRegion.RegionsInHiererhy)
            {
                TiledRegion tr = r as TiledRegion;
                if (tr != null && tr.Area != null)
                {
                    if (tr.TilingSchema != null)
                    {
                        if (tr.TilingSchema.MainTile != null)
                        {
                            if (tr.Area.GetBounds().MaxY > h - MIN_NEAR_DISTANCE)
                            {
                                float tileThickness = tr.TilingSchema.MainTile.Thickness;
                                if (offset < tileThickness)
                                {
                                    offset = tileThickness;
                                }
                            }
                        }
                    }
                }
            }
            return offset;
        }
        /// <summary>
        ///  Returns maximal tile thickness of a floor face
        /// </summary>
        /// <param name="face">top or bottom floor face</param>
        /// <returns></returns>
        protected static double GetTileThicknessForFloor(ConstructionFace face)
        {
            // A missing face has no tiles. Unlike the wall version, every tiled region with an
            // area and a main tile counts, whatever its height.
            if (face == null)
            {
                return 0;
            }
            double thickness = 0;
            foreach (Region r in face.Surface.MainRegion.RegionsInHiererhy)
            {
                TiledRegion tr = r as TiledRegion;
                if (tr != null && tr.Area != null)
                {
                    if (tr.TilingSchema != null && tr.TilingSchema.MainTile != null)
                    {
                        float tileThickness = tr.TilingSchema.MainTile.Thickness;
                        if (thickness < tileThickness)
                        {
                            thickness = tileThickness;
                        }
                    }
                }
            }
            return thickness;
        }

        /// <summary>
        /// Gets tile thickness for face
        /// </summary>
        /// <param name="room">current room</param>
        /// <param name="cp">crossed point with wall meshes</param>
        /// <param name="visibleWalls">visible walls list</param>
        /// <returns></returns>
        protected static Tuple<ConstructionFace, double> GetTileThicknessForFace(
            Room room, Point2D cp, List<WallFace> visibleWalls)
        {
            // Among visible faces passing through cp, picks the one with the thickest main tile,
            // together with that thickness. With no tiles it keeps the first matching face and 0;
            // with no match it returns a null face and 0. A matching face without a main region
            // makes the whole result null, which the callers check.
            double offset = 0;
            ConstructionFace wfc = null;
            foreach (WallFace wf in visibleWalls)
            {
                if (IsPointOnFace(wf, cp))
                {
                    if (wf.Surface.MainRegion == null)
                    {
                        return null;
                    }
                    if (wfc == null)
                    {
                        wfc = wf;
                    }

                    foreach (Region r in wf.Surface.MainRegion.RegionsInHiererhy)
                    {
                        TiledRegion tr = r as TiledRegion;
                        if (tr != null && tr.Area != null)
                        {
                            if (tr.TilingSchema != null)
                            {
                                if (tr.TilingSchema.MainTile != null)
                                {
                                    float tileThickness = tr.TilingSchema.MainTile.Thickness;
                                    if (offset < tileThickness)
                                    {
                                        offset = tileThickness;
                                        // A thicker tile switches the chosen face to this one.
                                        wfc = wf;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return new Tuple<ConstructionFace, double>(wfc, offset);
        }

        /// <summary>
        /// cp is on the face if it matches an endpoint within 0.01, or if the unit vectors p1 to cp
        /// and cp to p2 both have dot products within 0.01 of 1 with p1 to p2. Example: for face
        /// (0,0) to (10,0), cp (4,0.01) passes, while cp (12,0) fails because cp to p2 points
        /// backward.
        /// </summary>
        private static bool IsPointOnFace(ConstructionFace face, Point2D cp)
        {
            Point2D p1 = face.GlobalStartPoint;
            Point2D p2 = face.GlobalEndPoint;
            double precision = 0.01;
            if (p1.Equals(cp, precision))
            {
                return true;
            }
            if (p2.Equals(cp, precision))
            {
                return true;
            }
            Vector2D p12n = new Vector2D(p1, p2);
            p12n.Normalize();
            Vector2D p1pn = new Vector2D(p1, cp);
            p1pn.Normalize();
            Vector2D pp2n = new Vector2D(cp, p2);
            pp2n.Normalize();
            if (Math.Abs(p12n * p1pn - 1) < precision && Math.Abs(p12n * pp2n - 1) < precision)
            {
                return true;
            }

            return false;
        }
    }
}
