/*
 * Supplies the left-right variant of the level mirror: x becomes 2·cx − x, y is kept, and
 * directions, rotations and sun azimuth are flipped to match. BuildCommand delegates to
 * MirrorLevel and returns a new instance of the same command as its undo, because applying the
 * same reflection twice gives back the original.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    internal class MirrorLevelCommand : MirrorLevelOperation
    {
        public MirrorLevelCommand(string description) : base(description)
        {
        }

        public override Command BuildCommand(Level level)
        {
            // A false result from MirrorLevel means nothing changed, so no undo is offered.
            if (!MirrorLevel(level))
            {
                return Command.DoNothing;
            }

            return new MirrorLevelCommand(Description);
        }

        protected override Point2D MirrorPoint(RoomElement ro, Point2D rp)
        {
            // Keeps rp.Y and takes the x of the centre of the element's ground-shape bounds.
            return new Point2D(ro.GetShapeOnGround().GetBounds().Center.X, rp.Y);
        }

        protected override Vector2D GetMirrorAxis()
        {
            return Vector2D.OrtY;
        }

        protected override AffineTransform CreateMirrorTransform()
        {
            // Scale (−1, 1) negates x and leaves y alone, the matrix form of MirrorPoint about the
            // origin.
            return AffineTransform.GetScaleInstance(-1, 1);
        }

        protected override void SnapshotRoomObject(RoomObject ro)
        {
            // Y and Z rotations are negated; the X rotation is left as is.
            ro.GlobalConnector.RotationY = -ro.GlobalConnector.RotationY;
            ro.GlobalConnector.RotationZ = -ro.GlobalConnector.RotationZ;
        }

        protected override Vector2D GetMirrorOffset(Point2D start, Point2D end)
        {
            // Twice the horizontal gap from end to start, with y zeroed. For start (1,0) and end
            // (4,2) it gives (−6,0).
            return 2 * new Vector2D(end, new Point2D(start.X, end.Y));
        }

        protected override void ReflectSingleWall(Level level)
        {
        }

        protected override Point2D MirrorPoint(Point2D v, Point2D invertPoint)
        {
            // For invertPoint.X = 5, the point (2,3) maps to (8,3).
            return new Point2D(2 * invertPoint.X - v.X, v.Y);
        }

        protected override Vector3D MirrorDirection(Vector3D j)
        {
            return new Vector3D(-j.X, j.Y, j.Z);
        }

        protected override double GetNorthAngle(Level level)
        {
            return -level.Document.Sun.Azimuth;
        }
    }
}
