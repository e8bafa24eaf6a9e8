/*
 * Centers the current aperture between the two ends of FutureDimension in the floor plan.
 * Horizontal apertures are moved in both plane axes, and all others only along their base plane's
 * X axis. GetObjectShapeAtCursorPosition supplies the target shape, looking at room objects first
 * and then murals. GetAdditionalSnapDirections adds the aperture's own axes as snap directions.
 */
using System.Collections.Generic;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureTools
{
    public class CenterApertureTool : CenteringObjectTool
    {
        public override string InternalDescription { get { return "Centering Aperture Tool"; } }
        public CenterApertureTool(PritezaToolManager manager) : base(manager)
        {
        }
        public override bool CanActivate
        {
            get
            {
                var aperture = Get.CurAperture;
                if (aperture == null) return false;
                // A pictures inset whose owner is a room floor cannot be centered with this tool.
                if (aperture.Type == ApertureTypes.PicturesInset &&
                    aperture.Owner is RoomFloor)
                    return false;
                return true;
            }
        }
        protected override Shape GetObjectShapeAtCursorPosition()
        {
            // Room objects take priority over murals. In each list, the first shape in
            // reverse-sorted order that contains the cursor is returned.
            var r =
                CheckObjectsForIntersection(
                RoomShell.GetReverseSortedRoomObjects(Get.CurRoom));
            if (r != null) return r;
            return CheckObjectsForIntersection(
                RoomShell.GetReverseSortedMurals(Get.CurRoom));
        }

        private Shape CheckObjectsForIntersection(IEnumerable<RoomElement> objects)
        {
            foreach (var element in objects)
            {
                var shape = element.GetShapeOnGround();
                if (shape.Contains(ToolEventArgs.OriginalCursorPosition))
                    return shape;
            }
            return null;
        }

        protected override void CenterObject()
        {
            CenteringApperture(Get.CurAperture);
        }

        private void CenteringApperture(Aperture aperture)
        {
            // The dimension ends are 2D ground points. They are lifted to z = 0 and projected into
            // the aperture's base plane, so that all later arithmetic uses plane coordinates.
            var start = aperture.BasePlane.Project(new Point3D(FutureDimension.StartPoint, 0));
            var end = aperture.BasePlane.Project(new Point3D(FutureDimension.EndPoint, 0));
            Point2D pMiddle = Point2D.GetMiddlePoint(start, end);
            if (IsOnSurface(aperture))
            {
                Point2D pCenter = ((RectangularShape)aperture.ShapeOnGround.GetBounds()).Center;
                var o = aperture.BasePlane.Project(new Point3D(pCenter, 0));
                // An axis along which the dimension barely changes (midpoint within 0.01 of the
                // start) keeps the aperture's projected center coordinate, so it produces no
                // movement on that axis.
                double x = System.Math.Abs(pMiddle.X - start.X) < 0.01 ? o.X : pMiddle.X;
                double y = System.Math.Abs(pMiddle.Y - start.Y) < 0.01 ? o.Y : pMiddle.Y;
                var moveVector = new Vector2D(o, new Point2D(x, y));
                TransformApplier.MoveAperture(aperture, moveVector.X, moveVector.Y);
            }
            else
            {
                // For a non-horizontal plane, the center is measured along the plane's X axis as
                // Distance plus half the Width. For example, Distance 500 and Width 800 give a
                // center X of 900. A midpoint X of 1200 then yields a move of 300.
                Point2D pCenter = new Point2D(aperture.Distance + aperture.Width / 2, 0);
                double x = System.Math.Abs(pMiddle.X - start.X) < 0.01 ? pCenter.X : pMiddle.X;
                double y = System.Math.Abs(pMiddle.Y - start.Y) < 0.01 ? pCenter.Y : pMiddle.Y;
                Vector2D moveVector =
                    new Vector2D(pCenter,
                        new Point2D(x,
                            y));
                // The Y component is passed as 0, so the aperture only slides along its base
                // plane's X axis.
                TransformApplier.MoveAperture(aperture,
                    moveVector.X,
                    0);
            }
        }

        private bool IsOnSurface(Aperture aperture)
        {
            return aperture.GetBasePlaneOrientationType() == SurfaceOrientationType.Horizontal;
        }
        protected override List<Vector2D> GetAdditionalSnapDirections()
        {
            var vectors = new List<Vector2D>();
            var aperture = Get.CurAperture;
            var m = aperture.BasePlane.OrtX;
            var v = new Vector2D(m.X, m.Y);
            v.Normalize();
            // The aperture's X direction is added unless its angle to the global X axis, taken
            // modulo 90 degrees, is at most 1 degree. For example, 45 degrees adds it, while 0 or
            // 90 degrees does not.
            if (System.Math.Abs(v.GetAngle(Vector2D.OrtX) * 180 / System.Math.PI % 90) > 1)
                vectors.Add(v);
            // Horizontal apertures can move in two axes, so the perpendicular direction is offered
            // as well.
            if (IsOnSurface(aperture))
                vectors.Add(v.Normal());
            return vectors;
        }

        protected override void Draw(PritezaGraphic2D vg)
        {
            base.Draw(vg);
            // This is drawn after base.Draw, so it is painted over the base tool's drawing.
            DrawDirectionLineOrts(vg, true);
        }
    }
}
