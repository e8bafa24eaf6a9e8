/*
 * Sets a wall's radius, where NaN stands for a straight wall. BuildCommand chooses the walls: the
 * one given, otherwise the current or a new wall when nothing is selected, otherwise every
 * selected wall, and it gathers one undo entry per wall. CreateRadiusCommand adjusts the requested
 * value and writes it to the wall. Only when the wall switches between straight and curved does it
 * rebuild the back and front faces as lines or arcs, remove the wall's apertures, move room face
 * lists and attached room elements onto the new faces, and delete the old fill regions, with
 * ChangeWallRadiusCommand as the undo.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Sets radius to current wall.
    /// </summary>
    public class WallRadiusCommand : LevelEditCommand
    {
        /// <summary>
        /// This flag decides what a too-small radius on an arc wall becomes. When true the wall
        /// turns straight; when false the radius is raised to half the chord.
        /// </summary>
        private bool m_hideWarningUserNotification;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureCommands.WallRadiusCommand"/> command with already set
        /// values. If wall is null then current wall is used.
        /// </summary>
        /// <param name="description">Description of this command.</param>
        /// <param name="radius">New radius.</param>
        /// <param name="hideWarningUserNotification">Determines whether the user is warned about
        /// removing of contructions.</param>
        public WallRadiusCommand(string description, double radius, bool hideWarningUserNotification) : this(description, radius, null)
        {
            m_hideWarningUserNotification = hideWarningUserNotification;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureCommands.WallRadiusCommand"/> command with already set
        /// values. If wall is null then current wall is used.
        /// </summary>
        /// <param name="description">Description of this command.</param>
        /// <param name="radius">New radius.</param>
        /// <param name="wall">Wall that will be changed. If null, current wall is taken.</param>
        public WallRadiusCommand(string description, double radius, Wall wall = null) : base(description)
        {
            // A NaN radius asks for a straight wall.
            Radius = radius;
            Wall = wall;
        }

        /// <summary>
        /// Gets radius that will be used for creation of arc walls.
        /// </summary>
        protected double Radius
        {
            // CreateRadiusCommand rewrites this after adjusting it, so after a call it holds the
            // radius that was actually applied.
            get;
            private set;
        }

        /// <summary>
        /// Gets a current selected wall.
        /// </summary>
        protected Wall Wall
        {
            // Null means BuildCommand takes the wall from the level when it builds.
            get;
            private set;
        }

        #region ICommand Members

        /// <summary>
        /// Every change is inserted into one cumulative command, so a single undo reverts all the
        /// walls touched.
        /// </summary>
        public override Command BuildCommand(Level level)
        {
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);

            // Handle change even if not corresponds to level
            Wall wall = (Wall)(Wall == null && level.Walls.Selected.Count == 0 ? GetOrCreateCurrentWall(level) : Wall);
            // With no wall given and walls selected, `wall` is null and each selected wall gets
            // the radius, each with its own undo entry.
            if (wall != null)
            {
                command.Insert(this.CreateRadiusCommand(level, wall));
                // Walls at both knots are invalidated because neighbours share the joins whose
                // geometry changes. This happens only for the level being shown.
                if (level == Get.CurLevel)
                {
                    ChangeManager.Invalidate(wall.StartKnot.Walls, ChangeAspect.Geometry);
                    ChangeManager.Invalidate(wall.EndKnot.Walls, ChangeAspect.Geometry);
                }
            }
            else
            {
                foreach (Wall w in level.Walls.Selected)
                {
                    command.Insert(this.CreateRadiusCommand(level, w));
                    if (level == Get.CurLevel)
                    {
                        ChangeManager.Invalidate(w.StartKnot.Walls, ChangeAspect.Geometry);
                        ChangeManager.Invalidate(w.EndKnot.Walls, ChangeAspect.Geometry);
                    }
                }
            }

            return command;
        }

        #endregion

        /// <summary>
        /// Does all the operations on a wall and returns undo command.
        /// </summary>
        protected Command CreateRadiusCommand(Level level, Wall wall)
        {
            #region Check changes
            // The old radius is saved before the wall changes, for the checks and for undo.
            double oldRadius = wall.Radius;

            // A target within 0.001 of the present radius counts as unchanged. For example, 5.0004
            // on a wall of radius 5 returns DoNothing. A NaN old radius fails this test, so a
            // straight wall that is given a radius goes on.
            if (!double.IsNaN(this.Radius) && (Math.Abs(this.Radius - oldRadius) < 0.001))
            {
                return DoNothing;
            }
            else if (double.IsNaN(this.Radius) && double.IsNaN(oldRadius))
            {
                // Both values NaN means the wall is straight and stays straight.
                return DoNothing;
            }
            (wall.BackFace as ConstructionFace).Surface.DisconnectAll(true);
            (wall.FrontFace as ConstructionFace).Surface.DisconnectAll(true);

            #endregion

            #region Remembering old parameters
            // The old face objects are kept because both faces may be replaced below. These
            // references find the faces in rooms and connectors and go into the undo command.
            WallFace frontFace = wall.FrontFace;
            WallFace backFace = wall.BackFace;

            // This collects each room element whose connector is swapped, paired with its old
            // connector, so undo can restore them.
            List<Tuple<RoomElement, SideFaceConnector>> connections = new List<Tuple<RoomElement, SideFaceConnector>>();
            bool changeAppearance = false;
            // Half the chord is the smallest radius whose circle passes through both end points.
            double minimumRadius = wall.StartPoint.Distance(wall.EndPoint) / 2d;
            // Magnitudes below 1, such as 0.5 or -0.8, are treated as a request for a straight
            // wall.
            if (Math.Abs(this.Radius) < 1)
            {
                this.Radius = double.NaN;
            }
            // A chord can't lie on a circle smaller than half its length. For a wall from (0,0) to
            // (10,0), the limit is 5, and a radius of 3 becomes 5, or a line when the warning is
            // hidden. A straight wall is left to Wall.Radius, which clamps it to half the chord
            // and keeps the sign.
            if (!double.IsNaN(oldRadius) && !double.IsNaN(Radius) && (Math.Abs(this.Radius) < minimumRadius))
            {
                this.Radius = (this.m_hideWarningUserNotification) ? double.NaN : minimumRadius;
            }
            // Reading the value back picks up any adjustment the wall's setter made, so the
            // geometry below uses the stored radius.
            wall.Radius = Radius;
            Radius = wall.Radius;
            #endregion

            #region The operation
            // The current face shape, compared with the new radius, decides whether the faces must
            // be rebuilt. Changing an arc to another arc rebuilds nothing here.
            if ((wall.BackFace as ConstructionFace).Shape is Line2D && !double.IsNaN(wall.Radius))
            {
                changeAppearance = true;
                this.WallLineToWallArc(wall);
            }
            else if ((wall.BackFace as ConstructionFace).Shape is Arc2D && double.IsNaN(wall.Radius))
            {
                changeAppearance = true;
                this.WallArcToWallLine(wall);
            }
            #endregion

            #region Connecting
            // Entries are inserted in order, so removed apertures and deleted regions come before
            // the radius-change entry.
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            if (changeAppearance == true)
            {
                // The list is walked from the end so the remaining indices stay valid if a removal
                // shrinks it.
                for (int i = level.Apertures.Count - 1; i >= 0; i--)
                {
                    if (level.Apertures[i].Parent == wall)
                    {
                        command.Insert(
                            new RemoveApertureCommand(level.Apertures[i]).InvokeWithUndo(true));
                    }
                }
                // In each room, the old front and back faces are replaced by the new ones at the
                // same positions in WallFaces and Faces, and the room's current face moves with
                // them.
                foreach (Room room in level.Rooms)
                {
                    connections.AddRange(this.ReConnect(room.Murals, wall, backFace, frontFace));
                    connections.AddRange(this.ReConnect(room.RoomObjects, wall, backFace, frontFace));
                    connections.AddRange(this.ReConnect(room.GroupObjects, wall, backFace, frontFace));

                    // This is captured before the swap, since afterwards the room no longer points
                    // at the old face.
                    bool isWallCurrent = room.CurrentWallFace == frontFace;
                    int iwall = room.WallFaces.IndexOf(frontFace);
                    int iface = room.Faces.IndexOf(frontFace);
                    if (iwall >= 0)
                    {
                        room.WallFaces.RemoveAt(iwall);
                        room.WallFaces.Insert(iwall, wall.FrontFace);
                        wall.FrontFace.SetRoom(room);
                    }
                    // If the new face already sits in Faces, it is taken out first so that it ends
                    // up there once, in the old face's slot.
                    iwall = room.Faces.IndexOf(wall.FrontFace); // new index
                    if (iface >= 0)
                    {
                        if (iwall >= 0)
                        {
                            // This removal comes before the one at iface, so when iwall < iface
                            // the old face's index shifts down by one.
                            room.Faces.RemoveAt(iwall);
                            if (iwall < iface)
                            {
                                iface--;
                            }
                        }
                        // For example, Faces [A, new, old] gives iwall 1 and iface 2. Removing the
                        // new face leaves [A, old] with iface 1, and the replacement then yields
                        // [A, new].
                        room.Faces.RemoveAt(iface);
                        room.Faces.Insert(iface, wall.FrontFace);
                    }
                    
                    if (isWallCurrent)
                    {
                        room.CurrentWallFace = wall.FrontFace;
                    }

                    // The back face goes through the same replacement steps as the front face.
                    isWallCurrent = room.CurrentWallFace == backFace;
                    iwall = room.WallFaces.IndexOf(backFace);
                    iface = room.Faces.IndexOf(backFace);
                    if (iwall >= 0)
                    {
                        room.WallFaces.RemoveAt(iwall);
                        room.WallFaces.Insert(iwall, wall.BackFace);
                        wall.BackFace.SetRoom(room);
                    }
                    iwall = room.Faces.IndexOf(wall.BackFace); // new index
                    if (iface >= 0)
                    {
                        if (iwall >= 0)
                        {
                            room.Faces.RemoveAt(iwall);
                            if (iwall < iface)
                            {
                                iface--;
                            }
                        }
                        room.Faces.RemoveAt(iface);
                        room.Faces.Insert(iface, wall.BackFace);
                    }

                    if (isWallCurrent)
                    {
                        room.CurrentWallFace = wall.BackFace;
                    }
                }

                // The old faces' fill regions are deleted with undo. The new faces already carry
                // clones made when they were created.
                command.Insert(new DeleteRegionCommand2(frontFace.Surface.MainRegion.FillRegion, false, false).InvokeWithUndo(true));
                command.Insert(new DeleteRegionCommand2(backFace.Surface.MainRegion.FillRegion, false, false).InvokeWithUndo(true));
                // The undo receives the old radius, the old faces and the swapped connectors so it
                // can put them back.
                command.Insert(new ChangeWallRadiusCommand(this, oldRadius, wall, backFace, frontFace, connections));
            }
            else 
            {
                // Without a shape change, knots on other levels are updated directly. The current
                // level is handled by the invalidation in BuildCommand.
                if (level != Get.CurLevel)
                {
                    (wall.StartKnot as AbstractChild).Update();
                    (wall.EndKnot as AbstractChild).Update();
                }
                // Undo runs this command again on the same wall with the old radius.
                command.Insert(new WallRadiusCommand(Description, oldRadius, wall));
            }
            #endregion

            return command;
        }

        /// <summary>
        /// For each element attached to this wall through a side face, a new connector is built on
        /// the wall's current face on the same side, and the old connector's parameters are passed
        /// to it. It returns the element paired with its old connector.
        /// </summary>
        private IEnumerable<Tuple<RoomElement, SideFaceConnector>> ReConnect(IEnumerable<RoomElement> lst, Wall wall, WallFace backFace, WallFace frontFace)
        {
            List<Tuple<RoomElement, SideFaceConnector>> result = new List<Tuple<RoomElement, SideFaceConnector>>();
            foreach (var roomElement in lst)
            {
                if (roomElement.Connector != null &&
                    roomElement.Connector.Parent == wall)
                {
                    if (roomElement.Connector is SideFaceConnector)
                    {
                        SideFaceConnector connector = roomElement.Connector as SideFaceConnector;
                        // Only one of the two tests can match, because the old connector is
                        // checked against two different old faces.
                        if (connector.Face == backFace)
                        {
                            result.Add(new Tuple<RoomElement, SideFaceConnector>(roomElement, connector));
                            roomElement.Connector = new SideFaceConnector(wall.BackFace);
                            connector.SetParametersTo(roomElement.Connector);
                        }
                        if (connector.Face == frontFace)
                        {
                            result.Add(new Tuple<RoomElement, SideFaceConnector>(roomElement, connector));
                            roomElement.Connector = new SideFaceConnector(wall.FrontFace);
                            connector.SetParametersTo(roomElement.Connector);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Changes wall arc to wall line.
        /// </summary>
        private void WallArcToWallLine(Wall wall)
        {
            // Each new line is the wall's axis moved across by a thickness. For example, a wall
            // from (0,0) to (10,0) with normal (0,1) and outer thickness 0.1 gets a back face from
            // (0,-0.1) to (10,-0.1).
            Vector2D normal = wall.Normal;

            this.CreateWallFace(wall, wall.StartPoint - normal * wall.OuterThickness, wall.EndPoint - normal * wall.OuterThickness, wall.BackFace);
            this.CreateWallFace(wall, wall.StartPoint + normal * wall.InnerThickness, wall.EndPoint + normal * wall.InnerThickness, wall.FrontFace);
        }

        /// <summary>
        /// Creates a new line wall face and replaces old one with provided in the wall.
        /// </summary>
        private void CreateWallFace(Wall wall, Point2D start, Point2D end, WallFace face)
        {
            // Surfaces are disconnected before faces are swapped out.
            wall.DisconectSurfaces();

            // The new face keeps the old face's join setting and a clone of its fill region.
            bool joinModel = face.Surface.CanJoin;

            WallFace newFace = new WallFace(start, end, face.Type);
            if (face.Surface.MainRegion.FillRegion != null)
            {
                newFace.Surface.MainRegion.FillRegion = face.Surface.MainRegion.FillRegion.Clone();
            }
            // The new face is inserted at the old face's index, so the order of faces in the wall
            // is kept.
            int index = wall.Faces.IndexOf(face);
            wall.Faces.RemoveAt(index);
            newFace.Surface.CanJoin = joinModel;
            wall.Faces.Insert(index, newFace);
        }

        /// <summary>
        /// Changes wall line to wall arc.
        /// </summary>
        private void WallLineToWallArc(Wall wall)
        {
            // Surfaces are disconnected before either face is replaced.
            wall.DisconectSurfaces();

            Point2D start = wall.StartPoint;
            Point2D end = wall.EndPoint;

            // The center lies on the chord's perpendicular bisector at a distance of sqrt(R² − h²)
            // from the midpoint. For a chord from (0,0) to (8,0) with R = 5, h is 4 and that
            // distance is 3.
            double halfOfDistance = (start.Distance(end)) / 2;
            // A negative radius flips the normal, which puts the center on the other side of the
            // chord.
            int sign = Radius < 0 ? -1 : 1;
            // calculating center of radius
            // we know radius and 1/2 distance between start and end
            // 1/2 distance is 1 side, radius is hypotenuse
            // legth of 2 side is sqrt(radius*radius - halfOfDistance*halfOfDistance)
            double halfOfRadiusLength = Math.Sqrt(Radius * Radius - halfOfDistance * halfOfDistance);
            Vector2D normal = wall.Normal;
            Point2D middleWallPoint = Point2D.GetMiddlePoint(start, end);
            normal *= sign;
            // Continuing the example with normal (0,1) and sign +1, the center is (4,0) − (0,3) =
            // (4,-3).
            Point2D pointRadiusCenter = middleWallPoint - normal * halfOfRadiusLength;
            // The back face radius is |R − outer|. With R = 5 and outer 0.1 it is 4.9, but with R
            // = −5 it is 5.1, so the faces trade the inner and outer circle.
            double outside = Math.Abs(Radius - wall.OuterThickness);
            // The bounding square spans from center minus radius with a side of twice the radius.
            // The angles start at zero and are set next.
            Arc2D shape = new Arc2D(pointRadiusCenter.X - outside, pointRadiusCenter.Y - outside, outside * 2, outside * 2, 0, 0, Arc2DType.Open);
            Vector2D v1 = new Vector2D(pointRadiusCenter, wall.StartPoint);
            v1.Normalize();
            Vector2D v2 = new Vector2D(pointRadiusCenter, wall.EndPoint);
            v2.Normalize();
            // The angles are taken from the directions of the center toward the wall's end and
            // start points.
            shape.SetAngles(pointRadiusCenter + v2 * outside, pointRadiusCenter + v1 * outside);
            if (sign > 0)
            {
                // For a positive sign, the start moves to start + extent, is reduced modulo 360
                // and the extent is negated. For example, start 30 with extent 90 becomes start
                // 120 with extent −90.
                shape.SetAngleStart(shape.Start + shape.Extent);
                shape.SetAngleStart(shape.Start % 360);
                shape.SetAngleExtent(-shape.Extent);
            }
            else
            {
                // For a negative sign, the extent becomes 360 − extent. For example, 90 becomes
                // 270.
                shape.SetAngleExtent(360 - shape.Extent);
            }

            this.CreateWallFace(wall, shape, wall.BackFace);

            // For front face
            outside = Math.Abs(Radius + wall.InnerThickness);
            // The front face uses the same center and directions on the circle of radius |R +
            // inner|.
            shape = new Arc2D(pointRadiusCenter.X - outside, pointRadiusCenter.Y - outside, outside * 2, outside * 2, 0, 0, Arc2DType.Open);
            shape.SetAngles(pointRadiusCenter + v2 * outside, pointRadiusCenter + v1 * outside);
            if (sign < 0)
            {
                // For a negative sign, the extent becomes extent − 360. For example, 90 becomes
                // −270.
                shape.SetAngleExtent(shape.Extent - 360);
            }
            this.CreateWallFace(wall, shape, wall.FrontFace);
        }

        /// <summary>
        /// Creates a new arc wall face and replaces old one with provided in the wall.
        /// </summary>
        private void CreateWallFace(Wall wall, Arc2D shape, WallFace face)
        {
            // A curved surface is built on the wall's base plane from the arc. The old surface's
            // type, fill region clone and join setting are carried over.
            CurvedSurface surface = new CurvedSurface(face.Surface.Type, wall.BasePlane, shape, 1d);
            if (face.Surface.MainRegion.FillRegion != null)
            {
                surface.MainRegion.FillRegion = face.Surface.MainRegion.FillRegion.Clone();
            }
            surface.Type = face.Surface.Type;

            ConstructionFaceType faceType = face.Type;
            bool joinModel = face.Surface.CanJoin;

            // The new face takes the old face's index in the wall's face list.
            int index = wall.Faces.IndexOf(face);
            wall.Faces.RemoveAt(index);
            WallFace newFace = new WallFace(surface, faceType);
            // The arc is also set as the face's own shape, and later radius changes test this
            // shape to choose between a line and an arc.
            newFace.Shape = shape;
            newFace.Surface.CanJoin = joinModel;
            wall.Faces.Insert(index, newFace);
        }
    }
}
