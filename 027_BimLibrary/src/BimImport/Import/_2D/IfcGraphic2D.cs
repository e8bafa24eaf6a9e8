/*
 * Projects triangulated 3D geometry and per-point local axes onto a flat drawing, using X and Y
 * for the top view and X and Z for the front view, and paints them through the inherited
 * Graphic2D. The object and face-set methods read each index list three entries at a time, and
 * each triple picks three Coords that become one triangle. The triangle helpers then outline or
 * fill that triangle. The vector methods draw three coloured arrows at each Punkt, each 55/scale
 * units long, and DrawVectors draws each arrow's shaft and filled head.
 */
using System.Drawing;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;

namespace BimImport.Import._2D
{
    public class IfcGraphic2D : Graphic2D
    {
        public IfcGraphic2D() : base()
        {
        }

        /// <summary>
        /// Draws the three edges a-b, b-c and a-c, which together close the triangle outline.
        /// </summary>
        public void DrawTriangle(Pen pen, Point2D a, Point2D b, Point2D c)
        {
            DrawLine(pen, a, b);
            DrawLine(pen, b, c);
            DrawLine(pen, a, c);
        }

        /// <summary>
        /// Converts to float PointF and fills through the underlying Graphics object, not through
        /// the base shape methods.
        /// </summary>
        public void FillTriangle(Brush brush, Point2D a, Point2D b, Point2D c)
        {
            PointF p1 = new PointF((float)a.X, (float)a.Y);
            PointF p2 = new PointF((float)b.X, (float)b.Y);
            PointF p3 = new PointF((float)c.X, (float)c.Y);

            PointF[] stars = { p1, p2, p3 };
            // With only three vertices the polygon cannot self-intersect, so Alternate fills the
            // same area that Winding would.
            Graphics.FillPolygon(brush, stars, System.Drawing.Drawing2D.FillMode.Alternate);
        }
        /// <summary>
        /// The top view drops Z. Indexes.Count is expected to be a multiple of three, because every
        /// pass reads i, i+1 and i+2.
        /// </summary>
        public void DrawTopObject(Object3D object3D)
        {
            foreach (Geometry3D g in object3D.GetGeometries())
            {
                // For example, Indexes [0,1,2, 2,3,0] gives two triangles, coords 0-1-2 and 2-3-0,
                // which share an edge.
                for (int i = 0; i < g.Indexes.Count; i += 3)
                {
                    Point2D a = new Point2D(g.Coords[g.Indexes[i]].X, g.Coords[g.Indexes[i]].Y);
                    Point2D b = new Point2D(g.Coords[g.Indexes[i + 1]].X, g.Coords[g.Indexes[i + 1]].Y);
                    Point2D c = new Point2D(g.Coords[g.Indexes[i + 2]].X, g.Coords[g.Indexes[i + 2]].Y);

                    DrawTriangle(Pens.Black, a, b, c);
                }
            }
        }

        /// <summary>
        /// Alpha 50 out of 255 makes the blue fill see-through, so overlapping faces and underlying
        /// drawing stay visible. Each triangle is filled first and its outline drawn second, so the
        /// outline lies on top.
        /// </summary>
        public void DrawTopHorizontalPoligons(IndexedFaceSet horizFaceSet)
        {
            var brush = new SolidBrush(Color.FromArgb(50, Color.Blue));
            for (int i = 0; i < horizFaceSet.Indexes.Count; i += 3)
            {
                Point2D a = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i]].Y);
                Point2D b = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i + 1]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i + 1]].Y);
                Point2D c = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i + 2]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i + 2]].Y);
                FillTriangle(brush, a, b, c);
                DrawTriangle(Pens.Blue, a, b, c);
            }
        }

       

        /// <summary>
        /// Forwards each Punkt to DrawTopVectors with the same scale.
        /// </summary>
        public void DrawTopCollectionVectors(PunktCollection punkts, double scale)
        {
            foreach (Punkt p in punkts)
            {
                DrawTopVectors(p, scale);
            }
        }

        /// <summary>
        /// Forwards each Punkt to DrawFrontVectors with the same scale.
        /// </summary>
        public void DrawFrontCollectionVectors(PunktCollection punkts, double scale)
        {
            foreach (Punkt p in punkts)
            {
                DrawFrontVectors(p, scale);
            }
        }

        /// <summary>
        /// Arrow length shrinks as scale grows, which keeps it roughly constant on screen; at scale
        /// 10 it is 5.5 world units. OrtX is drawn red, the VectorProduct of OrtZ and OrtX green,
        /// and OrtZ blue.
        /// </summary>
        private void DrawTopVectors(Punkt punkt, double scale)
        {
            double _vecLenght = 55 / scale;
            Point2D location = new Point2D(punkt.Location.X, punkt.Location.Y);
            Point2D pointOrtYmp = new Point2D(location.X + punkt.OrtZ.X * _vecLenght, location.Y + punkt.OrtZ.Y * _vecLenght);
            Point2D pointOrtX = new Point2D(location.X + punkt.OrtX.X * _vecLenght, location.Y + punkt.OrtX.Y * _vecLenght);
            // Only OrtZ and OrtX are stored on the Punkt, so the third arrow's direction is
            // derived here.
            Vector3D ortZX = punkt.OrtZ.VectorProduct(punkt.OrtX);
            Point2D pointOrtZX = new Point2D(location.X + ortZX.X * _vecLenght, location.Y + (ortZX.Y * _vecLenght));

            DrawVectors(location, pointOrtX, _vecLenght, Color.Red);
            DrawVectors(location, pointOrtZX, _vecLenght, Color.Green);
            DrawVectors(location, pointOrtYmp, _vecLenght, Color.Blue);
        }

        /// <summary>
        /// Converts the top and bottom rows through TransformCursorPosition and keeps only their Y
        /// values. X is then replaced by centerX, which gives a vertical red line at centerX
        /// spanning those rows.
        /// </summary>
        public void DrawMiddleLine(double centerX, int top, int bottom)
        {
            var locationP1 = this.TransformCursorPosition(0,top);
            var locationP2 = this.TransformCursorPosition(0, bottom);
            locationP1.X = centerX;
            locationP2.X = centerX;
            DrawLine(Pens.Red,locationP1,locationP2);
        }

        /// <summary>
        /// The ellipse's box is centred on point; point (10,5) with radius 1 gives box (9,4,2,2).
        /// The outline is always green and only the fill takes color.
        /// </summary>
        public void DrawConnectionPoint(Point2D point, double radius, Color color)
        {
            var brush = new SolidBrush(color);
            var xyd = new Ellipse2D(point.X - radius, point.Y - radius, radius * 2, radius * 2);
            var pen = new Pen(Color.Green);
            base.DrawShape(xyd, pen, brush);
        }

        /// <summary>
        /// The front view keeps X and uses Z as the vertical axis; otherwise it matches
        /// DrawTopObject.
        /// </summary>
        public void DrawFrontObject(Object3D object3D)
        {
            foreach (Geometry3D g in object3D.GetGeometries())
            {
                for (int i = 0; i < g.Indexes.Count; i += 3)
                {
                    Point2D a = new Point2D(g.Coords[g.Indexes[i]].X, g.Coords[g.Indexes[i]].Z);
                    Point2D b = new Point2D(g.Coords[g.Indexes[i + 1]].X, g.Coords[g.Indexes[i + 1]].Z);
                    Point2D c = new Point2D(g.Coords[g.Indexes[i + 2]].X, g.Coords[g.Indexes[i + 2]].Z);

                    DrawTriangle(Pens.Black, a, b, c);
                }
            }
        }

        /// <summary>
        /// Same translucent fill and outline as DrawTopHorizontalPoligons, but projected on X and
        /// Z.
        /// </summary>
        public void DrawFrontHorizontalPoligons(IndexedFaceSet horizFaceSet)
        {
            var brush = new SolidBrush(Color.FromArgb(50, Color.Blue));

            for (int i = 0; i < horizFaceSet.Indexes.Count; i += 3)
            {
                Point2D a = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i]].Z);
                Point2D b = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i + 1]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i + 1]].Z);
                Point2D c = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i + 2]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i + 2]].Z);
                FillTriangle(brush, a, b, c);
                DrawTriangle(Pens.Blue, a, b, c);
            }
        }

        /// <summary>
        /// Same as DrawTopVectors, with Z taking the place of Y.
        /// </summary>
        private void DrawFrontVectors(Punkt punkt, double scale)
        {
            double _vecLenght = 55 / scale;
            Point2D location = new Point2D(punkt.Location.X, punkt.Location.Z);
            Point2D pointOrtYmp = new Point2D(location.X + (punkt.OrtZ.X * _vecLenght), location.Y + (punkt.OrtZ.Z * _vecLenght));
            Point2D pointOrtX = new Point2D(location.X + (punkt.OrtX.X * _vecLenght), location.Y + (punkt.OrtX.Z * _vecLenght));
            Vector3D ortZX = punkt.OrtZ.VectorProduct(punkt.OrtX);
            Point2D pointOrtZX = new Point2D(location.X + (ortZX.X * _vecLenght), location.Y + (ortZX.Z * _vecLenght));

            DrawVectors(location, pointOrtX, _vecLenght, Color.Red);
            DrawVectors(location, pointOrtZX, _vecLenght, Color.Green);
            DrawVectors(location, pointOrtYmp, _vecLenght, Color.Blue);
        }

        /// <summary>
        /// Draws a 3-pixel shaft from pointLocation to pointOrt, then a filled triangular head at
        /// pointOrt. The head's size comes from the normalised direction, not from vecLenght.
        /// </summary>
        public void DrawVectors(Point2D pointLocation, Point2D pointOrt, double vecLenght, Color color)
        {
            Pen pen = new Pen(color, 3f);
            DrawLine(pen, pointLocation, pointOrt);

            GeneralPath path = new GeneralPath();
            path.MoveTo(pointOrt);
            double _divideScale = 0.5;
            double devideAngel = 0.3;
            // Two copies of the same direction are made so that each can be rotated its own way.
            Vector2D v1 = new Vector2D(pointLocation, pointOrt);
            Vector2D v2 = new Vector2D(pointLocation, pointOrt);

            v1.Normal();
            v2.Normal();

            // Reversing points back along the shaft, and halving sets the head length. Rotating by
            // +0.3 and -0.3 puts one base corner on each side, so a tip at (10,0) from the origin
            // gets corners about half a unit behind it, on either side of the axis.
            Vector2D v1Rot = (-v1 * _divideScale).Rotate(devideAngel);
            Vector2D v2Rot = (-v2 * _divideScale).Rotate(-devideAngel);

            path.LineTo(pointOrt + v1Rot);
            path.LineTo(pointOrt + v2Rot);
            path.ClosePath();
            SolidBrush polyBrush = new SolidBrush(color);
            // The pen is null, so the head is only filled.
            base.DrawShape(path, null, polyBrush);
        }
    }
}
