/*
 * Draws the active camera over a plan view of the level. DrawCamera traces two view rays from the
 * camera location, fills the triangle between them and marks the camera position with a circle.
 * For perspective cameras it also adds near and far plane markers. The filled triangle is kept in
 * CameraProjection, which the view exposes so the navigation tool can hit-test the cursor against
 * it. The graphics smoothing mode is switched for the drawing and restored at the end of
 * DrawCamera.
 */
using System;
using System.Collections.Generic;

namespace Priteza.MiroTo.NavigationViews
{
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Runtime.Remoting.Metadata.W3cXsd2001;
	using Priteza.Datamodel.Architect;
	using Priteza.Framework;
	using Priteza.Framework.Skin;
	using Priteza.Framework.UI.Graphics;
	using Priteza.Framework.Util;
	using Priteza.Geom2D;
	using Priteza.Geom2D.Shapes;
	using Priteza.Geom3D;
	using Priteza.DralaVan;

    /// <summary>
    /// Represents 2D engine for use with <see cref="Navigation3DView"/> class.
    /// </summary>
    [XmlSerializeType("Navigation3DGraphic2D", SerializeApp.SynoTo)]
    public class Navigation3DGraphic2D : Priteza.Framework.UI.Graphics.LevelGraphic2D
    {
        /// <summary>
        /// Creates instance of this class.
        /// </summary>
        public Navigation3DGraphic2D()
        {
            // Only the Domain drawing layer stays active in this view.
            NavigationMode = true;
            // disable layers for all activities
            this.ActiveDrawingLayers = new Priteza.Datamodel.Output.DrawingLayers(
                new HashSet<Priteza.Datamodel.Output.DrawingLayersTypes>()
                {
                    Priteza.Datamodel.Output.DrawingLayersTypes.Domain
                });
        }

        protected override DrawSelectionParams SelectionParams
        {
            get { return DrawSelectionParams.DrawOnlySelectedLevel; }
        }

        public Priteza.Geom2D.Shapes.Polygon CameraProjection
        {
            get;
            set;
        }

        public void DrawCamera(Camera camera, Size viewSize)
        {
            Pen p = new Pen(Color.FromArgb(255, ColorSchema.SelectedObjectColor));
            p.Width = 1;

            Vector2D ortY;
            // A cosine of tilt at or just above zero counts as upright, so the rays start from
            // -OrtY. A camera tilted past vertical is treated as flipped and starts from +OrtY.
            // The tiny tolerance keeps an exact 90° tilt in the upright case.
            if (Math.Cos(camera.Tilt) >= -0.000001)
                ortY = -Vector2D.OrtY;
            else
                ortY = Vector2D.OrtY;
            SmoothingMode sm = Graphics.SmoothingMode;
            if (Get.PritezaSettings.CurrentUserSettings.VisualizationQuality != GraphicQuality.HighSpeed)
                Graphics.SmoothingMode = SmoothingMode.HighQuality;

            // The base ray length is 30 for perspective and 140 otherwise, in device units. It is
            // DPI-compensated and then divided by Scale, so the rays keep a constant on-screen
            // length at any zoom.
            double cameraLength = camera.Projection == Camera.ProjectionType.Perspective ? 30 : 140;
            cameraLength = DpiCompensateHelper.CompensateDpi(cameraLength) / Scale;

            //Semi-fix use distances to room corners for camera length. Since mainRegion should(?) encompass entire floor area we use that.
            var origin = camera.Location.ToPointXY();
            var surface = Get.CurRoom?.Floor?.Surface?.MainRegion?.Area;
            // The rays are lengthened to the farthest corner of the floor's bounding box so they
            // reach across the room. With the camera at (0,0) and bounds x -100..400, y -100..300,
            // the corner distances are about 141, 316, 412 and 500, so cameraLength becomes 500 if
            // that exceeds the base length.
            if (surface != null)
            {
                Rectangle2D boundings = surface.GetBounds();
                var c1 = new Point2D(boundings.MinX, boundings.MinY);
                var c2 = new Point2D(boundings.MinX, boundings.MaxY);
                var c3 = new Point2D(boundings.MaxX, boundings.MinY);
                var c4 = new Point2D(boundings.MaxX, boundings.MaxY);
                double distance1 = c1.Distance(origin);
                double distance2 = c2.Distance(origin);
                double distance3 = c3.Distance(origin);
                double distance4 = c4.Distance(origin);

                var max = Math.Max(Math.Max(distance1, distance2), Math.Max(distance3, distance4));
                if (max > cameraLength) cameraLength = max;
            }


            double angleFOV = camera.AngleOfView / 2.0;
            // The horizontal half-angle comes from AngleOfView treated as the vertical angle,
            // scaled by the aspect ratio. For example, 60° gives half 30° and tan 0.577; times
            // 16/9 that is 1.026, and atan gives about 45.7°. An empty view falls back to ratio 1.
            double ratio = viewSize.Width < 1 || viewSize.Height < 1 ? 1.0f : (float)viewSize.Width / (float)viewSize.Height;
            double panAngle = Math.Atan(Math.Tan(angleFOV) * ratio);

            //Left camera ray
            Vector2D ca1 = ortY.Rotate(camera.Pan - panAngle) * cameraLength;
            Point2D cp1 = origin + ca1;
            DrawLine(p, origin, cp1);

            //Right camera ray
            Vector2D ca2 = ortY.Rotate(camera.Pan + panAngle) * cameraLength;
            Point2D cp2 = origin + ca2;
            DrawLine(p, origin, cp2);

            p.Color = Color.FromArgb(255, ColorSchema.SelectedObjectColor);
            DrawCircle(p, camera.Location);
            // The returned triangle is stored, so it always matches the most recently drawn
            // camera.
            CameraProjection = DrawProjectionCone(camera.Location, origin + ca1, origin + ca2);

            if (camera.Projection == Camera.ProjectionType.Perspective)
            {
                p.Width = 2;
                // Only perspective cameras get the near/far plane markers, drawn with a 2-unit
                // pen.
                DrawEyeControllerPlane(p, camera);
            }
            // Restores the caller's smoothing mode before the pen is disposed.
            Graphics.SmoothingMode = sm;
            p.Dispose();
        }


        private void DrawCircle(Pen p, Geom3D.Point3D p3d)
        {
            int delta = DpiCompensateHelper.CompensateDpi(6);
            // Builds a square ellipse of radius delta/Scale around the camera's XY. It is drawn
            // with a semi-transparent thick outline and a white fill.
            Ellipse2D eli = new Ellipse2D((int)p3d.X - delta / Scale, (int)p3d.Y - delta / Scale, 2 * delta / Scale, 2 * delta / Scale);
            p.Color = Color.FromArgb(200, ColorSchema.SelectedObjectColor);
            p.Width = 3;
            DrawShapeSmooth(eli, p, Brushes.White);
        }

        /// <summary>
        /// Builds the triangle from the camera location and the two ray ends, with coordinates
        /// truncated to int. It fills the triangle with an alpha-10 brush and no visible outline,
        /// then returns it for hit-testing.
        /// </summary>
        private Polygon DrawProjectionCone(Geom3D.Point3D loc, Point2D p1, Point2D p2)
        {
            Polygon cone = new Polygon();
            cone.AddPoint((int)loc.X, (int)loc.Y);
            cone.AddPoint((int)p1.X, (int)p1.Y);
            cone.AddPoint((int)p2.X, (int)p2.Y);
            using (Brush bcone = new SolidBrush(Color.FromArgb(10, ColorSchema.SelectedObjectColor)))
                DrawShape(cone, Pens.Transparent, bcone);
            return cone;
        }

        /// <summary>
        /// Projects the camera's view direction and up direction onto the plan. It then draws the
        /// near and far image planes as rectangles joined by a trapezoid.
        /// </summary>
        private void DrawEyeControllerPlane(Pen p, Camera camera)
        {
            //z axe ne postoji u matrici kamere, pa je razlog tome ovako zadat.
            Geom3D.Vector3D v1 = Geom3D.Matrix4D.BuildRotationX(camera.Tilt).Transform(-Geom3D.Vector3D.OrtY);
            v1 = Geom3D.Matrix4D.BuildRotationZ(-camera.Pan).Transform(v1);
            Geom3D.Vector3D z1 = Geom3D.Matrix4D.BuildRotationX(camera.Tilt).Transform(Geom3D.Vector3D.OrtZ);
            z1 = Geom3D.Matrix4D.BuildRotationZ(-camera.Pan).Transform(z1);

            Vector2D v2 = new Vector2D(v1.X, v1.Y);
            // perpv is the unit horizontal direction across the image. zvec is the projected up
            // vector, left unnormalised, so it shrinks as the camera looks more horizontally.
            Vector2D perpv = v2.Normal();
            perpv.Normalize();

            double halfw = camera.Width / 2;
            double halfh = camera.Height / 2;

            Vector2D zvec = new Vector2D(z1.X, z1.Y);

            // If the view direction projects to almost nothing (the camera looks straight up or
            // down) or near/far are undefined, only one faint rectangle is drawn at the camera.
            if (v2.Equals(Vector2D.Zero, 0.01) || double.IsNaN(camera.Near) || double.IsNaN(camera.Far))
            { //POV kamera
                Point2D P1 = camera.Location.ToPointXY();
                DrawEyeControllerPlane(10, p.Color, P1, halfw * perpv, halfh * zvec);
                return;
            }

            int sizegray = 30;
            p.Width = 1;

            // The far and near plane centres lie along the full 3D view direction, projected to
            // XY.
            Point2D pfar = (camera.Location + v1 * camera.Far).ToPointXY();
            Point2D pnear = (camera.Location + v1 * camera.Near).ToPointXY();

            // The plane drawn first (far for tilt ≤ 0, near otherwise) is overlaid by the
            // trapezoid. The other plane is drawn last and appears on top.
            Point2D center = (camera.Tilt <= 0.0 ? pfar : pnear);

            DrawEyeControllerPlane(sizegray, Color.LightGray, center, halfw * perpv, halfh * zvec);

            Segment2D segment1 = new Segment2D(pfar - halfw * perpv, pfar + halfw * perpv);
            Segment2D segment2 = new Segment2D(pnear - halfw * perpv, pnear + halfw * perpv);
            // The trapezoid joins the ends of the far and near width segments, in an order that
            // keeps the quadrilateral from crossing itself. It is drawn solid, not dashed.
            DrawEyeControllerPlane(10, p.Color, false, segment1.P1, segment1.P2, segment2.P2, segment2.P1);

            center = (camera.Tilt <= 0.0 ? pnear : pfar);
            DrawEyeControllerPlane(sizegray, Color.LightGray, center, halfw * perpv, halfh * zvec);
            // A solid line across the width marks the top-most plane.
            DrawLine(p, center + halfw * perpv, center - halfw * perpv);
        }

        /// <summary>
        /// Builds a rectangle centred on p with half-axis vectors v1 and v2, walking corners
        /// p-v1-v2, +2v1, +2v2, -2v1. It always draws dashed.
        /// </summary>
        private void DrawEyeControllerPlane(int opacity, Color cl, Point2D p, Vector2D v1, Vector2D v2)
        {
            Point2D P1 = p - v1 - v2;
            Point2D P2 = P1 + 2 * v1;
            Point2D P3 = P2 + 2 * v2;
            Point2D P4 = P3 - 2 * v1;
            DrawEyeControllerPlane(opacity, cl, true, P1, P2, P3, P4);
        }

        /// <summary>
        /// Fills the closed four-point path with the colour at the given alpha and outlines it in
        /// the opaque colour. When dashed, it uses a 7-on, 3-off pattern.
        /// </summary>
        private void DrawEyeControllerPlane(int opacity, Color cl, bool dashed, Point2D P1, Point2D P2, Point2D P3, Point2D P4)
        {
            GeneralPath shape = new GeneralPath();
            shape.MoveTo(P1);
            shape.LineTo(P2);
            shape.LineTo(P3);
            shape.LineTo(P4);
            shape.ClosePath();
            using (Brush densityBrush = new SolidBrush(Color.FromArgb(opacity, cl)))
            {
                using (Pen densityPen = new Pen(cl))
                {
                    if(dashed)
                    {
                        densityPen.DashStyle = DashStyle.Dash;
                        densityPen.DashPattern = new float[] { 7.0f, 3.0f };
                    }
                    DrawShape(shape, densityPen, densityBrush);
                }
            }
        }
    }
}
