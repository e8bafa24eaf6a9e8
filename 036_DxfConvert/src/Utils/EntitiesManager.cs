/*
 * Extension helpers that turn project geometry into CAD library values. Line collections become
 * arrays of their start points, single lines become DXF lines, and 3D float points become DXF
 * vertices.
 */
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using WW.Cad.Model.Entities;
using Point2D = WW.Math.Point2D;

namespace DxfConvert.Utils
{
    public static class EntitiesManager
    {
        public static Point2D[] LinesToDxf(this Line2DCollection lines)
        {
            // The array has one entry per line, holding only its first endpoint (X1, Y1); second
            // endpoints are not used.
            Point2D[] res = new Point2D[lines.Count];

            for (int i = 0; i < lines.Count; i++)
            {
                Point2D p0 = new Point2D(lines[i].X1, lines[i].Y1);

                res[i] = new Point2D(p0.X, p0.Y);
            }
            return res;
        }
        public static DxfLine LineToDxf(this Line2D line)
        {
            return new DxfLine(new Point2D(line.X1, line.Y1), new Point2D(line.X2, line.Y2));
        }

        public static DxfVertex3D ConvertVertex(Point3DF coord)
        {
            // Coordinates are copied as they are, with no sign change on Y.
            return new DxfVertex3D(coord.X, coord.Y, coord.Z);
        }

    }
}
