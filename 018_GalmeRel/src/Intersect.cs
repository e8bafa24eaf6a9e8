using GalmeRel.Shapes2;

namespace GalmeRel
{
    public static class Intersect
    {
        /// <summary>
        /// Clamps the centre into the box to get the closest box point and compares squared
        /// distances, with no square root; touching counts as intersecting.
        /// </summary>
        public static bool Intersects(BoundingBoxN<Float3> box, BoundingSphere sphere)
        {
            Float3 closestPoint;
            Float3  aabbMin = box.Minimum;
            Float3 aabbMax = box.Maximum;

            Float3.Clamp(ref sphere.Center, ref aabbMin, ref aabbMax, out closestPoint);

            float dx = sphere.Center.X - closestPoint.X;
            float dy = sphere.Center.Y - closestPoint.Y;
            float dz = sphere.Center.Z - closestPoint.Z;

            float distanceSquared = dx * dx + dy * dy + dz * dz;
            return distanceSquared <= (sphere.Radius * sphere.Radius);
        }

        /// <summary>
        /// Checks for intersection of Ray and BoundingBoxN.
        /// </summary>
        /// <param name="ray">The ray.</param>
        /// <param name="box">The BoundingBoxN.</param>
        /// <returns>Whether the two instances intersect.</returns>
        public static bool Intersects<TVector>(this Ray<TVector> ray, BoundingBoxN<TVector> box) where TVector : IVector<TVector>
        {
            // Slab test: each axis narrows the entry and exit parameters tmin and tmax along the
            // ray.
            int dimensions = ray.Origin.Dimensions;
            float tmin = float.NegativeInfinity;
            float tmax = float.PositiveInfinity;
            for (int i = 0; i < dimensions; i++)
            {
                float min = box.Minimum[i];
                float max = box.Maximum[i];
                float origin = ray.Origin[i];
                float direction = ray.Direction[i];
                // A ray parallel to an axis misses unless its origin lies between that slab's
                // bounds; this also avoids dividing by zero.
                if (MathF.EpsilonEquals(direction, 0, 0))
                {
                    if (origin < min || origin > max)
                        return false;
                    continue;
                }
                float t0 = (min - origin) / direction;
                float t1 = (max - origin) / direction;
                if (t0 > t1)
                    MathF.Swap(ref t0, ref t1);
                if (t0 > tmin)
                    tmin = t0;
                if (t1 < tmax)
                    tmax = t1;
                if (tmin > tmax)
                    return false;
                // A box wholly behind the origin is rejected; an origin inside the box passes,
                // since tmin stays negative.
                if (tmax < 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checks for intersection of Ray and BoundingSphere.
        /// </summary>
        /// <param name="ray">The ray.</param>
        /// <param name="sphere">The BoundingSphere.</param>
        /// <param name="distance">When the method concludes, contains the distance of the ray where it first intersects
        /// with the BoundingSphere, or zero if there is no intersection.</param>
        /// <returns>Whether the two instances intersect.</returns>
        public static bool Intersects(Ray<Float3> ray, BoundingSphere sphere, out float distance)
        {
            var dx = sphere.Center.X - ray.Origin.X;
            var dy = sphere.Center.Y - ray.Origin.Y;
            var dz = sphere.Center.Z - ray.Origin.Z;

            var distanceSquared = dx * dx + dy * dy + dz * dz;
            var radiusSquared = sphere.Radius * sphere.Radius;
            if (distanceSquared <= radiusSquared)
            {
                distance = 0;
                return true;
            }

            // Normalizing makes the projection below a length along the ray, so the result is in
            // world units.
            ray = new Ray<Float3>(ray.Origin, ray.Direction.Normalize());

            var a = dx * ray.Direction.X + dy * ray.Direction.Y + dz * ray.Direction.Z;
            // The centre lies behind the origin, and the origin is outside, so the ray cannot hit.
            if (a < 0)
            {
                distance = 0;
                return false;
            }

            // The squared distance from the centre to the ray line; for example 25 minus 16 gives
            // 9.
            var x = distanceSquared - a * a;
            if (x > radiusSquared)
            {
                distance = 0;
                return false;
            }

            // The entry point lies the half chord before the closest approach; with a=4, r²=16,
            // x=9 the distance is 4-√7.
            distance = (float)(a - MathF.Sqrt(radiusSquared - x));
            return true;
        }

        /// <summary>
        /// Checks for intersection of two BoundingSphere.
        /// </summary>
        /// <param name="sphere1">The first BoundingSphere.</param>
        /// <param name="sphere2">The second BoundingSphere.</param>
        /// <returns>Whether the two instances intersect.</returns>
        public static bool Intersects(BoundingSphere sphere1, BoundingSphere sphere2)
        {
            var distanceSquared = Float3.DistanceSquared(sphere1.Center, sphere2.Center);
            var radius1 = sphere1.Radius;
            var radius2 = sphere2.Radius;
            // Equal to (r1+r2)² compared with the squared centre distance, which avoids a square
            // root; spheres that only touch count as not intersecting.
            if ((radius1 * radius1) + (2f * radius1 * radius2) + (radius2 * radius2) <= distanceSquared)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks for intersection of Ray and a Triangle.
        /// </summary>
        /// <param name="ray">The ray.</param>
        /// <param name="vertex1">First vertex of the Triangle.</param>
        /// <param name="vertex2">Second vertex of the Triangle.</param>
        /// <param name="vertex3">Third vertex of the Triangle.</param>
        /// <param name="distance">When the method concludes, contains the distance of the ray where it first intersects
        /// with the Triangle, or zero if there is no intersection.</param>
        /// <param name="barycentricU">When the method concludes, contains U barycentric coordinate.</param>
        /// <param name="barycentricV">When the method concludes, contains V barycentric coordinate.</param>
        /// <returns>Whether the two instances intersect.</returns>
        public static bool Intersects(Ray<Float3> ray, Float3 vertex1, Float3 vertex2, Float3 vertex3,
            out float distance, out float barycentricU, out float barycentricV)
        {
            // Intersects the ray with the triangle's plane first, then checks barycentric
            // coordinates of that hit.
            var plane = new Plane(vertex1, vertex2, vertex3);
            if (Intersects(ray, plane, out distance))
            {
                var intersection = ray.Origin + (ray.Direction.Normalize() * distance);

                var v0 = vertex3 - vertex1;
                var v1 = vertex2 - vertex1;
                var v2 = intersection - vertex1;

#pragma warning disable SA1305
                var dot00 = Float3.Dot(v0, v0);
                var dot01 = Float3.Dot(v0, v1);
                var dot02 = Float3.Dot(v0, v2);
                var dot11 = Float3.Dot(v1, v1);
                var dot12 = Float3.Dot(v1, v2);
#pragma warning restore SA1305

                // Zero for a degenerate triangle, which yields infinite or NaN coordinates and a
                // false result.
                var invDenominator = 1f / (dot00 * dot11 - dot01 * dot01);
                barycentricU = (dot11 * dot02 - dot01 * dot12) * invDenominator;
                barycentricV = (dot00 * dot12 - dot01 * dot02) * invDenominator;

                // U weights vertex3 and V weights vertex2; the strict test on U+V drops hits
                // exactly on the vertex2 to vertex3 edge.
                return (barycentricU >= 0) && (barycentricV >= 0) && (barycentricU + barycentricV < 1);
            }

            // On a miss the coordinates are set to -1 and distance stays zero from the plane test.
            barycentricU = barycentricV = -1f;
            return false;
        }

        /// <summary>
        /// Checks for intersection of Ray and Plane.
        /// </summary>
        /// <param name="ray">The ray.</param>
        /// <param name="plane">The Plane.</param>
        /// <param name="distance">When the method concludes, contains the distance of the ray where it first intersects
        /// with the Plane, or zero if there is no intersection.</param>
        /// <returns>Whether the two instances intersect.</returns>
        public static bool Intersects(Ray<Float3> ray, Plane plane, out float distance)
        {
            // Normalizing makes the returned distance a world length that the triangle test can
            // scale the direction by.
            ray = new Ray<Float3>(ray.Origin, ray.Direction.Normalize());

            var den = (plane.Normal.X * ray.Direction.X) + (plane.Normal.Y * ray.Direction.Y) + (plane.Normal.Z * ray.Direction.Z);
            // Rays nearly parallel to the plane count as misses, even when they lie in it.
            if (System.Math.Abs(den) < 0.000001f)
            {
                distance = 0;
                return false;
            }

            var normalDotOrigin = (plane.Normal.X * ray.Origin.X) + (plane.Normal.Y * ray.Origin.Y) + (plane.Normal.Z * ray.Origin.Z);
            var hitDistance = (-plane.D - normalDotOrigin) / den;
            // Slightly negative results within 1e-6 are rounded to a hit at the origin, so an
            // origin on the plane still counts.
            if (hitDistance < 0)
            {
                if (hitDistance < -0.000001f)
                {
                    distance = 0;
                    return false;
                }
                else
                    hitDistance = 0;
            }

            distance = hitDistance;
            return true;
        }
    }
}
