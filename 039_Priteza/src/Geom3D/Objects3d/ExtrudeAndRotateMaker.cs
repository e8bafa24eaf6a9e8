/*
 * Sweeps a 2D area around an axis to build a revolved surface. ExtrudeAndRotate gets a fan of
 * planes from BuildPlanes, places the area's outline points and normals on each plane, and
 * stitches neighbouring copies into triangles. It then appends caps on the first and last planes.
 * Vertex layout is plane-major, so vertex k of plane p sits at p * points.Count + k.
 */
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Shapes;


namespace Priteza.Geom3D.Objects3d
{
    public class ExtrudeAndRotateMaker : BaseTool3D
    {
        /// <summary>
        /// Only the static ExtrudeAndRotate is used, so no instance is created from outside.
        /// </summary>
        private ExtrudeAndRotateMaker(Plane plane)
            : base(plane)
        {
        }

        public static IndexedFaceSet ExtrudeAndRotate(Plane basePlane, double angle, int steps, Area area)
        {
            Plane[] planes = BuildPlanes(basePlane, angle, steps);
            IndexedFaceSet sFaceSet = new IndexedFaceSet(true);
            Point2DCollection points = new Point2DCollection();
            Vector2DCollection normals = new Vector2DCollection();
            CalculatePointsAndNormals(area, points, normals, DefaultFlatness);
            // NaN outline points are dropped before layout; decrementing i rechecks the element
            // that shifted into the removed slot.
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].IsNaN())
                {
                    points.RemoveAt(i);
                    i--;
                }
            }
            Rectangle2D bounds = area.GetBounds();
            for (int planeIndex = 0; planeIndex < planes.Length; planeIndex++)
            {
                Plane plane = planes[planeIndex];
                foreach (Point2D pt in points)
                {
                    sFaceSet.Coords.Add(new Point3DF(plane.TransformTo3D(pt)));
                    // U is the plane index over steps, so the last plane gets (steps - 1) / steps.
                    // V is the point's height within the area's bounds, 0 at the bottom and 1 at
                    // the top.
                    sFaceSet.TexCoords.Add(new Point2DF((float)planeIndex / (float)steps, (float)((pt.Y - bounds.MinY) / bounds.Height)));
                }
                foreach (Vector2D normal in normals)
                {
                    sFaceSet.Normals.Add(new Vector3DF(plane.TransformTo3D(normal)));
                }
            }
            int vertexIncrement = points.Count;
            for (int planeIndex = 1; planeIndex < planes.Length; planeIndex++)
            {
                int index = (planeIndex - 1) * vertexIncrement;
                int index1 = planeIndex * vertexIncrement;
                // Each pair of neighbouring points on consecutive planes forms a quad, split into
                // triangles (v0, v2, v1) and (v2, v3, v1). Example: with 10 points per plane,
                // planeIndex 2 and i 1 give v0 10, v1 11, v2 20, v3 21.
                for (int i = 1; i < vertexIncrement; i++)
                {
                    // Equal consecutive points would give degenerate quads, so they are skipped.
                    if (!(points[i - 1] == points[i]))
                    {
                        ushort v0 = (ushort)(index + i - 1);
                        ushort v1 = (ushort)(index + i);
                        ushort v2 = (ushort)(index1 + i - 1);
                        ushort v3 = (ushort)(index1 + i);
                        sFaceSet.Indexes.Add(v0);
                        sFaceSet.Indexes.Add(v2);
                        sFaceSet.Indexes.Add(v1);
                        sFaceSet.Indexes.Add(v2);
                        sFaceSet.Indexes.Add(v3);
                        sFaceSet.Indexes.Add(v1);
                    }
                }
            }
            IndexedFaceSet capSet = Cap(planes[0], area, 0, false);
            // The last plane's cap is requested with the reversed flag set, the first without it.
            capSet.Add(Cap(planes[steps - 1], area, 0, true));
            // Cap vertices get Point2D.Zero as their texture coordinate before merging into the
            // swept surface.
            capSet.AddTexCoords(Point2D.Zero);
            sFaceSet.Add(capSet);
            return sFaceSet;
        }
        private static Plane[] BuildPlanes(Plane startPlane, double angle, int steps)
        {
            // Dividing by steps - 1 puts the first plane at 0 and the last at the full angle.
            // Example: angle 90 and steps 4 give a step of 30, so planes sit at 0, 30, 60 and 90.
            double dAngle = angle / (steps - 1);
            Point3D basePt = startPlane.BasePoint;
            Vector3D normal = startPlane.OrtY;
            Vector3D ortX = startPlane.OrtX;
            bool bReversed = startPlane.Reversed;
            // Rotation is about the start plane's OrtY. Each new plane keeps the base point and
            // that axis; only its X axis turns, advancing one step per iteration.
            Matrix4D rotateMatrix = Matrix4D.BuildRotation(normal, dAngle);
            Plane[] planes = new Plane[steps];
            planes[0] = startPlane;
            for (int i = 1; i < steps; i++)
            {
                ortX = rotateMatrix.Transform(ortX);
                planes[i] = new Plane(basePt, ortX, normal, bReversed);
            }
            return planes;
        }
    }
}
