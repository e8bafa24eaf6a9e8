/*
 * Reflects a level's walls across a horizontal or vertical axis and rotates a level about a point.
 * The mirror classes only supply axis-specific hooks that their base classes call: how a point,
 * direction, connector rotation or single wall is reflected. A reflection is its own inverse, so
 * each mirror command's undo is a fresh command of the same type. RotateLevelCommand2 turns every
 * knot about one centre and re-places arc centres that were captured first. Its undo is the same
 * rotation with the angle negated about that fixed centre.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    #region Mirror level commands

    /// <summary>
    /// Reflects a level across a horizontal line: every hook keeps X and reflects or negates Y.
    /// </summary>
    internal class MirrorLevelCommand2 : MirrorLevelOperation
    {
        public MirrorLevelCommand2(string s) : base(s) { }

        public override Command BuildCommand(Level receiver)
        {
            // A false result means MirrorLevel changed nothing, so DoNothing is returned and no
            // undo step is recorded.
            if (!MirrorLevel(receiver)) return DoNothing;
            return new MirrorLevelCommand2(base.Description);
        }

        protected override void ReflectSingleWall(Level receiver)
        {
            // Needs at least one wall. Swapping the end points reverses the wall's direction, and
            // both knots are invalidated so their geometry is refreshed.
            Wall wall = receiver.Walls[0];
            Point2D startPoint = wall.StartPoint;
            wall.StartPoint = wall.EndPoint;
            wall.EndPoint = startPoint;
            ChangeManager.Invalidate(wall.StartKnot, ChangeAspect.Geometry);
            ChangeManager.Invalidate(wall.EndKnot, ChangeAspect.Geometry);
        }

        protected override Point2D MirrorPoint(Point2D point, Point2D axisPoint)
        {
            // Y is reflected about the axis point and X is kept; for example, point (3, 5) with
            // axis Y = 2 gives (3, -1).
            return new Point2D(point.X, 2 * axisPoint.Y - point.Y);
        }

        protected override Point2D MirrorPoint(RoomElement element, Point2D point)
        {
            // Only X is taken from the given point; Y becomes the centre of the element's
            // ground-shape bounds.
            Rectangle2D bounds = element.GetShapeOnGround().GetBounds();
            return new Point2D(point.X, bounds.Center.Y);
        }

        protected override Vector2D GetMirrorAxis()
        {
            return Vector2D.OrtX;
        }

        protected override AffineTransform CreateMirrorTransform()
        {
            // A scale of (1, -1) negates Y about the origin, which matches MirrorDirection.
            return AffineTransform.GetScaleInstance(1, -1);
        }

        protected override void SnapshotRoomObject(RoomObject roomObject)
        {
            RoomElement element = (RoomElement)roomObject;
            // Negates the X tilt and maps the heading Z to 180 - Z. For example, Z = 30 gives 150,
            // and Z = -270 gives 450, which the modulo folds to 90. Results strictly between -360
            // and 360 are kept as they are; C# % keeps the sign of the dividend.
            element.GlobalConnector.RotationX = -element.GlobalConnector.RotationX;
            double rotationZ = 180 - element.GlobalConnector.RotationZ;
            if (rotationZ >= 360 || rotationZ <= -360) rotationZ %= 360;
            element.GlobalConnector.RotationZ = rotationZ;
        }

        protected override Vector2D GetMirrorOffset(Point2D point, Point2D axisPoint)
        {
            // The result is (0, 2 * (point.Y - axisPoint.Y)); for example, point.Y = 5 with
            // axisPoint.Y = 2 gives (0, 6).
            return 2 * new Vector2D(axisPoint, new Point2D(axisPoint.X, point.Y));
        }

        protected override Vector3D MirrorDirection(Vector3D vector)
        {
            // A direction has no position, so only its Y component is negated and no axis point is
            // involved.
            return new Vector3D(vector.X, -vector.Y, vector.Z);
        }

        protected override double GetNorthAngle(Level receiver)
        {
            // The north angle is the sun azimuth reflected, that is 180 degrees minus it.
            return 180 - receiver.Document.Sun.Azimuth;
        }
    }

    /// <summary>
    /// Reflects across the vertical line through the axis point. For a single wall it yields
    /// DoNothing.
    /// </summary>
    public class MirrorAcrossVerticalCommand : MirrorCommand2
    {
        public MirrorAcrossVerticalCommand(string s) : base(s) { }

        protected override Point2D ReflectPoint(Point2D point, Point2D axisPoint)
        {
            // X is reflected about the axis point and Y is kept; for example, point (7, 1) with
            // axis X = 4 gives (1, 1).
            return new Point2D(2 * axisPoint.X - point.X, point.Y);
        }

        protected override Command ResultCommand
        {
            // Reflecting again restores the geometry, so the undo is a new command of this same
            // type.
            get { return new MirrorAcrossVerticalCommand(base.Description); }
        }

        protected override Command MirrorSingleWall(Level receiver)
        {
            // Gives no undo step, because nothing is changed.
            return DoNothing;
        }
    }

    /// <summary>
    /// Horizontal counterpart of the vertical mirror. Unlike it, this command reverses a lone wall.
    /// </summary>
    public class MirrorAcrossHorizontalCommand : MirrorCommand2
    {
        public MirrorAcrossHorizontalCommand(string s) : base(s) { }

        protected override Point2D ReflectPoint(Point2D point, Point2D axisPoint)
        {
            return new Point2D(point.X, 2 * axisPoint.Y - point.Y);
        }

        protected override Command ResultCommand
        {
            get { return new MirrorAcrossHorizontalCommand(base.Description); }
        }

        protected override Command MirrorSingleWall(Level receiver)
        {
            // Needs at least one wall. Swapping the end points twice restores the wall, so the
            // same command type serves as the undo.
            Wall wall = receiver.Walls[0];
            Point2D startPoint = wall.StartPoint;
            wall.StartPoint = wall.EndPoint;
            wall.EndPoint = startPoint;
            ChangeManager.Invalidate(wall.StartKnot, ChangeAspect.Geometry);
            ChangeManager.Invalidate(wall.EndKnot, ChangeAspect.Geometry);
            return new MirrorAcrossHorizontalCommand(base.Description);
        }
    }

    #endregion

    #region Rotate level command

    /// <summary>
    /// Rotates every knot of a level by an angle given in degrees, about either a stored centre or
    /// the level's bounding-rectangle centre.
    /// </summary>
    public class RotateLevelCommand2 : LevelEditCommand
    {
        private readonly double angle;
        /// <summary>
        /// Null for commands built through the public constructor. The protected constructor sets
        /// it, so an undo turns about the exact centre used before, even though the rotation has
        /// moved the bounding rectangle.
        /// </summary>
        private readonly Point2D? rotationCenter;

        public RotateLevelCommand2(string s, double ang) : base(s)
        {
            angle = ang;
        }

        protected RotateLevelCommand2(string s, double ang, Point2D c) : this(s, ang)
        {
            rotationCenter = c;
        }

        protected double Angle
        {
            get { return angle; }
        }

        /// <summary>
        /// The centre given to an undo, else the centre of the level's bounding rectangle.
        /// </summary>
        protected Point2D GetRotationCenter(Level receiver)
        {
            return rotationCenter ?? receiver.BoundingRectangle.Center;
        }

        public override Command BuildCommand(Level receiver)
        {
            // A level without walls is left unrotated and records no undo.
            if (receiver.Walls.Count == 0) return DoNothing;
            Point2D center = GetRotationCenter(receiver);
            RotateLevelAround(receiver, center);
            // The undo is the same rotation with the angle negated, about the same centre.
            return new RotateLevelCommand2(base.Description, -angle, center);
        }

        protected void RotateLevelAround(Level receiver, Point2D center)
        {
            // Arc centres are read before any knot moves, so each one comes from the unrotated
            // geometry. Walls whose Radius is NaN are skipped.
            List<Tuple<Wall, Point2D>> arcCenters = new List<Tuple<Wall, Point2D>>();
            foreach (Wall wall in receiver.Walls)
            {
                if (!double.IsNaN(wall.Radius))
                {
                    arcCenters.Add(new Tuple<Wall, Point2D>(wall, wall.GetArcCenterPoint()));
                }
            }
            foreach (WallKnot knot in receiver.Knots)
            {
                // Knot points are rotated rather than wall end points, and each knot is
                // invalidated so its geometry is refreshed.
                knot.Point = RotatePoint(center, knot.Point);
                ChangeManager.Invalidate(knot, ChangeAspect.Geometry);
            }
            foreach (Tuple<Wall, Point2D> arcCenter in arcCenters)
            {
                // Each saved arc centre is rotated by the same angle about the same centre and
                // reapplied only after all knots have moved.
                arcCenter.Item1.SetArcCenter(RotatePoint(center, arcCenter.Item2), false);
            }
        }

        private Point2D RotatePoint(Point2D center, Point2D point)
        {
            // Converts degrees to radians and rotates the offset from the centre. For example,
            // centre (2, 2), point (3, 2) and angle 180 give offset (-1, 0) and the result (1, 2).
            Vector2D offset = new Vector2D(center, point);
            offset = offset.Rotate(angle * Math.PI / 180);
            return center + offset;
        }
    }

    #endregion
}
