/*
 * Draws building-model diagnostics on a Graphic2D surface. Triangle meshes and horizontal face
 * sets are read as triangle lists, three vertex indices per triangle into Coords. Top views
 * project onto X/Y; front views project onto X/Z, with Z on the screen's Y axis. Orientation
 * frames for each Punkt are drawn as arrows through DrawVectors, which draws a shaft and a filled
 * arrowhead.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.BimImport.Diagnostics
{
    /// <summary>
    /// Draws building model geometry and orientation vectors in 2D.
    /// </summary>
    public class BimGraphic2D : Graphic2D
    {
        public BimGraphic2D()
        {
        }

        public void DrawTriangle(Pen pen, Point2D a, Point2D b, Point2D c)
        {
            // Outlines the three edges through the base DrawLine.
            DrawLine(pen, a, b);
            DrawLine(pen, b, c);
            DrawLine(pen, a, c);

        }

        public void FillTriangle(Brush brush, Point2D a, Point2D b, Point2D c)
        {
            PointF p1 = new PointF((float)a.X, (float)a.Y);
            PointF p2 = new PointF((float)b.X, (float)b.Y);
            PointF p3 = new PointF((float)c.X, (float)c.Y);

            PointF[] p = { p1, p2, p3 };
            // Passes raw coordinates straight to Graphics, unlike the outline methods, which go
            // through the base drawing calls.
            Graphics.FillPolygon(brush, p , FillMode.Alternate);
           
        }

        public void DrawTopObject(Object3D object3D)
        {
            Point2D p1 = new Point2D(0,0);
            Point2D p2 = new Point2D(0, 0);
            Point2D p3 = new Point2D(0, 0);

            foreach (Geometry3D geom in object3D.GetGeometries())
            {
                // Steps by three, so i, i+1 and i+2 index one triangle's corners; Z is dropped.
                for (int i = 0; i < geom.Indexes.Count; i = i + 3)
                {
                    p1 = new Point2D(geom.Coords[geom.Indexes[i]].X, geom.Coords[geom.Indexes[i]].Y);
                    p2 = new Point2D(geom.Coords[geom.Indexes[i + 1]].X, geom.Coords[geom.Indexes[i + 1]].Y);
                    p3 = new Point2D(geom.Coords[geom.Indexes[i + 2]].X, geom.Coords[geom.Indexes[i + 2]].Y);

                    DrawTriangle(Pens.Black, p1, p2, p3);
                }
            }
        }

        public void DrawTopHorizontalPoligons(IndexedFaceSet horizFaceSet)
        {
            // Alpha 50 gives a translucent fill, so overlapping faces stay visible; the outline is
            // drawn after the fill so it sits on top.
            var alpha50blueBrush = new SolidBrush(Color.FromArgb(50, Color.Blue));
            for (int i = 0; i < horizFaceSet.Indexes.Count; i = i + 3)
            {
                Point2D p1 = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i]].Y);
                Point2D p2 = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i + 1]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i + 1]].Y);
                Point2D p3 = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i + 2]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i + 2]].Y);
               
                FillTriangle(alpha50blueBrush, p1, p2, p3);
                DrawTriangle(Pens.Blue, p1, p2, p3);
            }
        }
        public void DrawTopCollectionVectors(Datamodel.Drametro.Geo.PunktCollection punkts,double scale)
        {
            foreach (Datamodel.Drametro.Geo.Punkt position in punkts)
            {
                DrawTopVectors(position, scale);
            }
        }
        public void DrawFrontCollectionVectors(Datamodel.Drametro.Geo.PunktCollection punkts, double scale)
        {
            foreach (Datamodel.Drametro.Geo.Punkt position in punkts)
            {
                DrawFrontVectors(position, scale);
            }
        }
        private void DrawTopVectors(Datamodel.Drametro.Geo.Punkt punkt,double scale)
        {
            // The arrow length is divided by scale so arrows keep a similar on-screen size at any
            // scale: scale 10 gives 55 / 10 = 5.5 units.
            double vecLengt = 55 / scale;
            Point2D pointLocation = new Point2D(punkt.Location.X, punkt.Location.Y);
            Point2D pointOrtZ = new Point2D(pointLocation.X + punkt.OrtZ.X * vecLengt, pointLocation.Y + punkt.OrtZ.Y * vecLengt);
            Point2D pointOrtX = new Point2D(pointLocation.X + punkt.OrtX.X * vecLengt, pointLocation.Y + punkt.OrtX.Y * vecLengt);
            // The third axis is the vector product of OrtZ and OrtX, drawn green beside red OrtX
            // and blue OrtZ.
            Vector3D vecNormalZX = punkt.OrtZ.VectorProduct(punkt.OrtX);
            Point2D pointOrtNormalZX = new Point2D(pointLocation.X + vecNormalZX.X * vecLengt, pointLocation.Y + vecNormalZX.Y * vecLengt);

            DrawVectors(pointLocation, pointOrtX, vecLengt, Color.Red);
            DrawVectors(pointLocation, pointOrtNormalZX, vecLengt, Color.Green);
            DrawVectors(pointLocation, pointOrtZ, vecLengt, Color.Blue);
        }
        public void DrawMiddleLine(double centerX, int top, int bottom)
        {
            // Only the Y of the converted cursor positions is used; X is then replaced by centerX,
            // so the red line spans from top to bottom at that model X.
            Point2D point2DTop = TransformCursorPosition(0, top);
            Point2D point2DBottom = TransformCursorPosition(0, bottom);
            point2DTop.X = centerX;
            point2DBottom.X = centerX;

            this.DrawLine(Pens.Red, point2DTop, point2DBottom);
        }
        public void DrawConnectionPoint(Point2D point, double radius, Color color)
        {
            var solidBrush = new SolidBrush(color);
            // The bounding box is offset by radius so the circle is centred on point. The outline
            // is always green, one pixel wide, whatever color is passed.
            Ellipse2D circle = new Ellipse2D(point.X - radius, point.Y - radius, radius * 2, radius * 2);
            var pen = new Pen(Color.Green, 1);
            DrawShape(circle, pen, solidBrush);
        }
        public void DrawFrontObject(Object3D object3D)
        {
            // Same triangle walk as DrawTopObject, but keeps X and Z.
            foreach (Geometry3D geom in object3D.GetGeometries())
            {
                for (int i = 0; i < geom.Indexes.Count; i = i + 3)
                {
                    //Axis Y is Z
                    var p1 = new Point2D(geom.Coords[geom.Indexes[i]].X, geom.Coords[geom.Indexes[i]].Z);
                    var p2 = new Point2D(geom.Coords[geom.Indexes[i + 1]].X, geom.Coords[geom.Indexes[i + 1]].Z);
                    var p3 = new Point2D(geom.Coords[geom.Indexes[i + 2]].X, geom.Coords[geom.Indexes[i + 2]].Z);

                    DrawTriangle(Pens.Black, p1, p2, p3);
                }
            }
        }
        public void DrawFrontHorizontalPoligons(IndexedFaceSet horizFaceSet)
        {
            var alpha50blueBrush = new SolidBrush(Color.FromArgb(50, Color.Blue));
            for (int i = 0; i < horizFaceSet.Indexes.Count; i = i + 3)
            {
                //Axis Y is Z
                Point2D p1 = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i]].Z);
                Point2D p2 = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i + 1]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i + 1]].Z);
                Point2D p3 = new Point2D(horizFaceSet.Coords[horizFaceSet.Indexes[i + 2]].X, horizFaceSet.Coords[horizFaceSet.Indexes[i + 2]].Z);

                FillTriangle(alpha50blueBrush, p1, p2, p3);
                DrawTriangle(Pens.Blue, p1, p2, p3);
            }
        }

        private void DrawFrontVectors(Datamodel.Drametro.Geo.Punkt punkt, double scale)
        {
            // Same length rule as DrawTopVectors; the axes are projected onto X/Z here.
            double vecLengt = 55 / scale;

            Point2D pointLocation = new Point2D(punkt.Location.X, punkt.Location.Z);
            Point2D pointOrtZ = new Point2D(pointLocation.X + punkt.OrtZ.X * vecLengt, pointLocation.Y + punkt.OrtZ.Z * vecLengt);
            Point2D pointOrtX = new Point2D(pointLocation.X + punkt.OrtX.X * vecLengt, pointLocation.Y + punkt.OrtX.Z * vecLengt);
            Vector3D vecNormalZX = punkt.OrtZ.VectorProduct(punkt.OrtX);
            Point2D pointOrtNormalZX = new Point2D(pointLocation.X + vecNormalZX.X * vecLengt, pointLocation.Y + vecNormalZX.Z * vecLengt);

            DrawVectors(pointLocation, pointOrtX, vecLengt, Color.Red);
            DrawVectors(pointLocation, pointOrtNormalZX, vecLengt, Color.Green);
            DrawVectors(pointLocation, pointOrtZ, vecLengt, Color.Blue);
        }

        public void DrawVectors(Point2D pointLocation, Point2D pointOrt, double vecLenght, Color color)
        {
            // Draws the shaft three pixels wide, then builds the arrowhead as a closed path
            // starting at the tip.
            Pen pen = new Pen(color, 3);
            DrawLine(pen, pointLocation, pointOrt);
            GeneralPath triangle = new GeneralPath();
            triangle.MoveTo(pointOrt);
            // Side close to the top of triangle
            double k = 0.5;
            // Length side of triangle
            double l = 0.3;
            // Both vectors point from the location to the tip. After Normal, each is reversed to
            // point back along the shaft, scaled by k, and rotated by +l and -l. This gives two
            // base corners set symmetrically behind the tip.
            var vectorLeft = new Vector2D(pointLocation, pointOrt);
            var vectorRight = new Vector2D(pointLocation, pointOrt);
            vectorLeft.Normal();
            vectorRight.Normal();
            // For create tringle rotate vector
            Vector2D _vecLeft = (-vectorLeft * k).Rotate(l);
            Vector2D _vecRight = (-vectorRight * k).Rotate(-l);
            triangle.LineTo(pointOrt + _vecLeft);
            triangle.LineTo(pointOrt + _vecRight);
            triangle.ClosePath();
            var SolidBush = new SolidBrush(color);
            // A null pen means the arrowhead is filled only, with no outline.
            DrawShape(triangle, null, SolidBush);
        }
    }
}
