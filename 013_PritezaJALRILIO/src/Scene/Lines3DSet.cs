using System;
using GalmeRel;
using GalmeRel.Shapes2;

namespace Priteza.JALRILIO.Scene
{
    /// <summary>
    ///     Object representing a set of lines in 3d.
    /// </summary>
    public sealed class Lines3DSet : IPickable, ICullable
    {
        /// <summary>
        ///     Gets a boolean indicating whether the mesh should be tested using bounding or polygons during intersection.
        /// </summary>
        public bool PickBounds { get; private set; }

        /// <summary>
        ///     Gets an array of float3 values that are the points of the lines.
        /// </summary>
        public Float3[] Points { get; private set; }

        /// <summary>
        /// Kept in object space; CalculateBoundingSphere moves only the center, so the radius holds
        /// only while the instance transform does not scale.
        /// </summary>
        private BoundingSphere m_boundingSphere;

        /// <summary>
        /// Kept in object space; CalculateBoundingBox transforms its eight corners.
        /// </summary>
        private BoundingBoxN<Float3> m_boundingBox;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Lines3DSet"/> class.
        /// </summary>
        /// <param name="points">An array of <see cref="Float3"/> values representing the points of the lines.</param>
        /// <param name="pickBounds">A boolean indicating whether the mesh should be tested using bounding or polygons during intersection.</param>
        public Lines3DSet(Float3[] points, bool pickBounds)
        {
            Points = points;
            PickBounds = pickBounds;
            // Both bounds are computed once here, so later changes to the elements of Points leave
            // them stale.
            m_boundingBox = BoundingBoxN.FromPoints(points);
            m_boundingSphere = BoundingSphere.FromPoints(points);
        }

        /// <summary>
        ///     Tests a ray for intersection against this object's geometry.
        /// </summary>
        /// <param name="transform">The transform corresponding to the object instance's world transform.</param>
        /// <param name="ray">The ray to test against this instance.</param>
        /// <param name="hits">
        ///     When the method completes, contains an array of <see cref="IntersectInformation"/> containing primitive indices, distances from origin, and barycentric
        ///     versions of the texture coordinates of each primitive hit. This parameter is passed uninitialized.
        /// </param>
        /// <returns><b>true</b> if the ray intersects the object's geometry; <b>false</b> otherwise.</returns>
        public bool TestRayIntersection(Float4x4 transform, GalmeRel.Shapes2.Ray<Float3> ray, out IntersectInformation[] hits)
        {
            // transform ray to object space of the line set (which is actually the world space)
            var objSpaceRay = MathF.TransformRayToCoordinateSpace(ray, transform);

            // check enclosing sphere of the complete linset
            float t;
            // The whole set is rejected cheaply when the ray misses the enclosing sphere; hits is
            // then null, not an empty array.
            if (!Intersect.Intersects(objSpaceRay, m_boundingSphere, out t))
            {
                hits = null;
                return false;
            }


            // Every segment is tested as a cylinder of this radius, in object-space units,
            // whatever the line's own width.
            var lineLength = 20;

            // test the cylinders around
            var hitList = new System.Collections.Generic.List<IntersectInformation>();
            // Points are read as pairs (0,1), (2,3), ...; with an odd count the last point is
            // skipped. An empty array makes Length - 1 wrap to uint.MaxValue, so the loop would
            // index past the end.
            for (uint i = 0; i < (uint)Points.Length - 1 /*avoid exception*/; i += 2)
            {
                Float3 intersectionPoint;
                double distance;
                if (CylinderVSline(
                    objSpaceRay.Origin,
                    objSpaceRay.Direction,
                    Points[i],
                    Points[i + 1],
                    lineLength,
                    false,
                    out distance,
                    out intersectionPoint,
                    new Float3()))
                {
                    // PrimitiveIndex is the index of the segment's first point, so it is always
                    // even.
                    var hit = new IntersectInformation() { Distance = (float)distance, Point = intersectionPoint, PrimitiveIndex = i };
                    // Lines carry no texture coordinates, so the barycentric values are zero.
                    hit.U = 0;
                    hit.V = 0;
                    hitList.Add(hit);
                }
            }

            // Unlike the early miss, a sphere hit with no segment hits yields an empty array.
            hits = hitList.ToArray();

            return hits.Length > 0;
        }

        public bool TestScreenIntersection(int x, int y, out IntersectInformation[] hits)
        {
            // Screen-space picking is not supported for line sets; the result is always an empty
            // array.
            hits = new IntersectInformation[0];
            return false;
        }

        /// <summary>
        ///     Checks whether a polygon of this object faces the ray. Line sets always report <b>true</b>.
        /// </summary>
        /// <param name="polygonNumber">The index of the polygon to check.</param>
        /// <param name="rayDirectionInObjectSpace">The direction in which the ray is pointing.</param>
        /// <returns><b>True</b> if the tested polygon is in front of the ray, <b>false</b> otherwise.</returns>
        public bool CheckPolygonInFront(uint polygonNumber, Float3 rayDirectionInObjectSpace)
        {
            return true;
        }

        /// <summary>
        ///     Gets the mesh's bounding sphere.
        /// </summary>
        public BoundingSphere CalculateBoundingSphere(Float4x4 transform)
        {
            // transform center with instances' world transform. since this is a uniform scale operation
            // the radius doesn't need to be transformed.
            var center = Float3.TransformCoordinate(m_boundingSphere.Center, transform);
            // The radius is reused unchanged, so it is only right when the transform does not
            // scale.
            return new BoundingSphere(center, m_boundingSphere.Radius);
        }

        public BoundingBoxN<Float3> CalculateBoundingBox(Float4x4 transform)
        {
            // transform bb of mesh with instances world transform. all eight corners are transformed, so the
            // result encloses the geometry under rotation and scale as well.
            return m_boundingBox.Transform(transform);
        }


        /// <summary>
        /// Solves the quadratic for the ray hitting an infinite cylinder of radius r around A-B,
        /// then limits it to the segment. The normal is a by-value parameter, so its value never
        /// reaches the caller.
        /// </summary>
        private static bool CylinderVSline(Float3 start, Float3 dir, Float3 A, Float3 B, double r, bool optimize, out double t, out Float3 intersectionPoint, Float3 normal)
        {
            // On a miss, t stays NaN and the point stays zero.
            t = double.NaN;
            intersectionPoint = Float3.Zero;

            double minx, miny, minz;
            double maxx, maxy, maxz;

            // calculate bounding box
            if (A.Z < B.Z)
            {
                // Each axis range is widened by r on both sides so the box encloses the whole
                // cylinder.
                minz = A.Z - r;
                maxz = B.Z + r;
            }
            else
            {
                minz = B.Z - r;
                maxz = A.Z + r;
            }
            if (A.Y < B.Y)
            {
                miny = A.Y - r;
                maxy = B.Y + r;
            }
            else
            {
                miny = B.Y - r;
                maxy = A.Y + r;
            }
            if (A.X < B.X)
            {
                minx = A.X - r;
                maxx = B.X + r;
            }
            else
            {
                minx = B.X - r;
                maxx = A.X + r;
            }

            // check bounding box
            if (optimize)
            {
                // Each test is a quick reject: the origin is outside the box on an axis and one
                // step along dir moves further out.
                if (start.Z >= maxz && start.Z + dir.Z > maxz) return false;
                if (start.Z <= minz && start.Z + dir.Z < minz) return false;
                if (start.Y >= maxy && start.Y + dir.Y > maxy) return false;
                if (start.Y <= miny && start.Y + dir.Y < miny) return false;
                if (start.X >= maxx && start.X + dir.X > maxx) return false;
                if (start.X <= minx && start.X + dir.X < minx) return false;
            }

            var AB = B - A;
            var AO = start - A;
            var AOxAB = Float3.Cross(AO, AB);
            var VxAB = Float3.Cross(dir, AB);
            // ab2 is zero when A equals B; the later division by it then yields NaN or infinity.
            double ab2 = Float3.Dot(AB, AB);
            // a is zero when the ray is parallel to the segment; the root division below then
            // gives infinity or NaN.
            double a = Float3.Dot(VxAB, VxAB);
            double b = 2 * Float3.Dot(VxAB, AOxAB);
            var c = Float3.Dot(AOxAB, AOxAB) - r * r * ab2;
            var det = b * b - 4 * a * c;

            // A negative discriminant means the ray misses the infinite cylinder.
            if (det < 0) return false;

            // Only the nearer root is used, so a ray starting inside the cylinder (t0 < 0) is
            // reported as a miss.
            var t0 = (-b - Math.Sqrt(det)) / (2 * a);
            if (t0 < 0) return false;

            // hit point
            intersectionPoint = start + Float3.Multiply(dir, (float)t0);
            // Projection of the hit point onto the line through A and B; this is the point the normal and the
            // range test below are based on.
            var dist = (A + Float3.Multiply(AB, (float)(Float3.Dot(AB, intersectionPoint - A) / ab2)));

            // point of hit on cylinder inner
            if (Float3.Dot(AB, dist - A) >= 0 && Float3.Dot(AB, B - dist) >= 0)
            {
                // Because normal is a by-value parameter, this assignment does not reach the
                // caller.
                normal = intersectionPoint - dist;
                normal = normal.Normalize();
                t = t0;
                return true;
            }
            else
                return false;
        }
    }
}
