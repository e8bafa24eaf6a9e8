using System;
using System.Runtime.InteropServices;

namespace GalmeRel
{
    /// <summary>
    /// Plane of the points p with Normal·p + D = 0. Points on the side the normal points to have a
    /// positive distance. The normal is kept as given until Normalize is called.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct Plane : IEquatable<Plane>
    {
        public Float3 Normal;
        public float D;

        public Plane(float a, float b, float c, float d)
        {
            Normal = new Float3(a, b, c);
            D = d;
        }

        /// <summary>
        /// The coefficients a, b, c, d in X, Y, Z, W.
        /// </summary>
        public Plane(Float4 value)
        {
            Normal = new Float3(value.X, value.Y, value.Z);
            D = value.W;
        }

        public Plane(Float3 point, Float3 normal)
        {
            Normal = normal;
            D = -Float3.Dot(normal, point);
        }

        /// <summary>
        /// Plane through three points with the unit normal (point2 - point1) x (point3 - point1).
        /// </summary>
        public Plane(Float3 point1, Float3 point2, Float3 point3)
        {
            Normal = Float3.Cross(point2 - point1, point3 - point1).Normalize();
            D = -Float3.Dot(Normal, point1);
        }

        /// <summary>
        /// Scales the coefficients so the normal has length one; distances are then true lengths.
        /// </summary>
        public void Normalize()
        {
            Normalize(ref this, out this);
        }

        public static void Normalize(ref Plane plane, out Plane result)
        {
            float length = plane.Normal.Length();
            if (length == 0f)
            {
                result = plane;
                return;
            }

            float inverse = 1f / length;
            result = new Plane(plane.Normal.X * inverse, plane.Normal.Y * inverse, plane.Normal.Z * inverse, plane.D * inverse);
        }

        /// <summary>
        /// Signed distance of the point, in units of the normal's length.
        /// </summary>
        public float Distance(Float3 point) => Float3.Dot(Normal, point) + D;

        public static float DotCoordinate(Plane plane, Float3 point) => plane.Distance(point);

        /// <summary>
        /// Point where the segment from start to end crosses the plane, or Float3.NaN when both ends
        /// lie strictly on one side or the segment lies in the plane.
        /// </summary>
        public Float3 Intersect(Float3 start, Float3 end)
        {
            float startDistance = Distance(start);
            float endDistance = Distance(end);
            if ((startDistance > 0f && endDistance > 0f) || (startDistance < 0f && endDistance < 0f) || startDistance == endDistance)
                return Float3.NaN;

            float t = startDistance / (startDistance - endDistance);
            return start + (end - start) * t;
        }

        /// <summary>
        /// Plane in the space the matrix maps into, for a matrix that maps points (v * M).
        /// </summary>
        public static Plane Transform(Plane plane, Float4x4 transformation)
        {
            Transform(ref plane, ref transformation, out Plane result);
            return result;
        }

        public static void Transform(ref Plane plane, ref Float4x4 transformation, out Plane result)
        {
            // A point p maps to p * M, so the coefficient column maps by the inverse matrix.
            Float4x4 inverse = Float4x4.Invert(transformation);
            float x = plane.Normal.X, y = plane.Normal.Y, z = plane.Normal.Z, d = plane.D;
            result = new Plane(
                inverse.M11 * x + inverse.M12 * y + inverse.M13 * z + inverse.M14 * d,
                inverse.M21 * x + inverse.M22 * y + inverse.M23 * z + inverse.M24 * d,
                inverse.M31 * x + inverse.M32 * y + inverse.M33 * z + inverse.M34 * d,
                inverse.M41 * x + inverse.M42 * y + inverse.M43 * z + inverse.M44 * d);
        }

        /// <summary>
        /// Front when the whole box lies on the normal's side, Back when it lies wholly behind,
        /// Intersecting when the plane cuts or touches it.
        /// </summary>
        public static PlaneIntersectionType Intersects(Plane plane, BoundingBoxN<Float3> box)
        {
            Float3 min = box.Minimum;
            Float3 max = box.Maximum;
            // The corners farthest along and against the normal decide the side.
            var farthest = new Float3(plane.Normal.X >= 0f ? max.X : min.X, plane.Normal.Y >= 0f ? max.Y : min.Y, plane.Normal.Z >= 0f ? max.Z : min.Z);
            var nearest = new Float3(plane.Normal.X >= 0f ? min.X : max.X, plane.Normal.Y >= 0f ? min.Y : max.Y, plane.Normal.Z >= 0f ? min.Z : max.Z);

            if (plane.Distance(nearest) > 0f)
                return PlaneIntersectionType.Front;
            if (plane.Distance(farthest) < 0f)
                return PlaneIntersectionType.Back;
            return PlaneIntersectionType.Intersecting;
        }

        /// <summary>
        /// As for a box; the distance is compared with the radius, so the normal should be of unit
        /// length.
        /// </summary>
        public static PlaneIntersectionType Intersects(Plane plane, BoundingSphere sphere)
        {
            float distance = plane.Distance(sphere.Center);
            if (distance > sphere.Radius)
                return PlaneIntersectionType.Front;
            if (distance < -sphere.Radius)
                return PlaneIntersectionType.Back;
            return PlaneIntersectionType.Intersecting;
        }

        /// <summary>
        /// Two points one unit apart on the line where the planes meet. Parallel planes have no
        /// such line and give Float3.NaN for both.
        /// </summary>
        public static void IntersectPlanes(Plane plane1, Plane plane2, out Float3 point1, out Float3 point2)
        {
            Float3 n1 = plane1.Normal;
            Float3 n2 = plane2.Normal;
            Float3 direction = Float3.Cross(n1, n2);
            float n1n1 = Float3.Dot(n1, n1);
            float n2n2 = Float3.Dot(n2, n2);
            float n1n2 = Float3.Dot(n1, n2);
            float determinant = n1n1 * n2n2 - n1n2 * n1n2;
            if (direction.LengthSquared() < 1e-12f || determinant == 0f)
            {
                point1 = Float3.NaN;
                point2 = Float3.NaN;
                return;
            }

            // The point of the line nearest the origin is a combination of the two normals that
            // satisfies n1·p = -D1 and n2·p = -D2.
            float h1 = -plane1.D;
            float h2 = -plane2.D;
            float c1 = (h1 * n2n2 - h2 * n1n2) / determinant;
            float c2 = (h2 * n1n1 - h1 * n1n2) / determinant;
            point1 = n1 * c1 + n2 * c2;
            point2 = point1 + direction.Normalize();
        }

        /// <summary>
        /// Replaces two planes that meet along a line (e.g. the left and right planes of a view
        /// frustum, normals pointing inside) with the tightest pair through the same line that
        /// still holds every point and opens by the same angle on both sides of the pair's
        /// bisector. adjacent1 lies on the side of plane1, adjacent2 on the side of plane2; their
        /// normals point inside, are of unit length, and make equal angles with the bisector.
        /// </summary>
        public static void AdjacentIsoscelesPlanes(Float3[] points, Plane plane1, Plane plane2, out Plane adjacent1, out Plane adjacent2)
        {
            Normalize(ref plane1, out plane1);
            Normalize(ref plane2, out plane2);
            IntersectPlanes(plane1, plane2, out Float3 apex, out _);

            // axis runs along the bisector, into the space between the planes; side is
            // perpendicular to it and points toward plane1's side.
            Float3 axis = (plane1.Normal + plane2.Normal).Normalize();
            Float3 side = (plane2.Normal - plane1.Normal).Normalize();

            double halfAngle = 0;
            foreach (Float3 point in points)
            {
                Float3 offset = point - apex;
                double angle = Math.Abs(Math.Atan2(Float3.Dot(offset, side), Float3.Dot(offset, axis)));
                if (angle > halfAngle)
                    halfAngle = angle;
            }

            // A plane through the apex opened by halfAngle from the axis toward +side has the
            // inward normal sin(a)·axis - cos(a)·side, and its mirror image toward -side the
            // normal sin(a)·axis + cos(a)·side.
            float sin = (float)Math.Sin(halfAngle);
            float cos = (float)Math.Cos(halfAngle);
            adjacent1 = new Plane(apex, axis * sin - side * cos);
            adjacent2 = new Plane(apex, axis * sin + side * cos);
        }

        public static bool operator ==(Plane left, Plane right) => left.Equals(right);

        public static bool operator !=(Plane left, Plane right) => !left.Equals(right);

        public bool Equals(Plane other) => Normal == other.Normal && D == other.D;

        public override bool Equals(object obj) => obj is Plane other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                return (Normal.GetHashCode() * 397) ^ D.GetHashCode();
            }
        }

        public override string ToString() => string.Format("Normal:{0} D:{1}", Normal, D);
    }
}
