/*
 * Builds a view frustum from a view and a projection matrix as six planes, and tests points,
 * spheres and boxes against them, counting a positive plane distance as the inside side.
 * FromViewProjection and the constructor fill one plane array; GetPlane, Clone and every test read
 * it by index, and Narrow rewrites its first four entries in place. The box tests build on the
 * point tests: Contains(box) classifies corners through IsPointInside. Intersects(box) tries the
 * box center and corners, then the lines where side planes meet, then segments between consecutive
 * corners.
 */
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;

namespace GalmeRel
{
    [System.Serializable]
    [DebuggerDisplay("R:{m_planes[0]} L:{m_planes[1]} B:{m_planes[2]} T:{m_planes[3]} F:{m_planes[4]} N:{m_planes[5]} ")]
    public struct Frustum
    {
        private const int MAX_PLANES = 6;
        /// <summary>
        /// The struct holds this array by reference, so copying a Frustum copies only the
        /// reference. Narrow on one copy changes the planes seen by every copy, while Clone builds
        /// a new array. A default Frustum has a null array, and every method that reads it would
        /// throw NullReferenceException.
        /// </summary>
        private readonly Plane[]    m_planes;
        
        public Frustum(ref Plane right, ref Plane left, ref Plane bottom, ref Plane top, ref Plane far, ref Plane near)
        {
            // Stores the planes in the order right, left, bottom, top, far, near; GetPlane, Narrow
            // and the debugger display all index by this order.
            m_planes = new[] { right, left, bottom, top, far, near };
        }

        public static Frustum FromViewProjection(Float4x4 view, Float4x4 proj)
        {
            return FromViewProjection(ref view, ref proj);
        }

        public static Frustum FromViewProjection(ref Float4x4 view, ref Float4x4 proj)
        {
            // create a complete transformation by combining the two matrices
            Float4x4 combinedMatrix;

            // Every plane below is the fourth column (M14..M44) plus or minus another column of
            // the combined matrix: column 1 for right and left, column 2 for bottom and top,
            // column 3 for far and near.
            Float4x4.Multiply(ref view, ref proj, out combinedMatrix);

            // right
            float x = (combinedMatrix.M14 - combinedMatrix.M11);
            float y = (combinedMatrix.M24 - combinedMatrix.M21);
            float z = (combinedMatrix.M34 - combinedMatrix.M31);
            float w = (combinedMatrix.M44 - combinedMatrix.M41);
            Plane right = new Plane(x, y, z, w);
            // Each plane is normalized before it is stored, so Distance results can be compared
            // with a sphere radius in Contains and Intersects.
            right.Normalize();

            // left
            x = (combinedMatrix.M14 + combinedMatrix.M11);
            y = (combinedMatrix.M24 + combinedMatrix.M21);
            z = (combinedMatrix.M34 + combinedMatrix.M31);
            w = (combinedMatrix.M44 + combinedMatrix.M41);
            Plane left = new Plane(x, y, z, w);
            left.Normalize();

            // bottom
            x = (combinedMatrix.M14 + combinedMatrix.M12);
            y = (combinedMatrix.M24 + combinedMatrix.M22);
            z = (combinedMatrix.M34 + combinedMatrix.M32);
            w = (combinedMatrix.M44 + combinedMatrix.M42);
            Plane bottom = new Plane(x, y, z, w);
            bottom.Normalize();

            // top
            x = (combinedMatrix.M14 - combinedMatrix.M12);
            y = (combinedMatrix.M24 - combinedMatrix.M22);
            z = (combinedMatrix.M34 - combinedMatrix.M32);
            w = (combinedMatrix.M44 - combinedMatrix.M42);
            Plane top = new Plane(x, y, z, w);
            top.Normalize();

            // far
            x = (combinedMatrix.M14 - combinedMatrix.M13);
            y = (combinedMatrix.M24 - combinedMatrix.M23);
            z = (combinedMatrix.M34 - combinedMatrix.M33);
            w = (combinedMatrix.M44 - combinedMatrix.M43);
            Plane far = new Plane(x, y, z, w);
            far.Normalize();

            // near
            x = (combinedMatrix.M14 + combinedMatrix.M13);
            y = (combinedMatrix.M24 + combinedMatrix.M23);
            z = (combinedMatrix.M34 + combinedMatrix.M33);
            w = (combinedMatrix.M44 + combinedMatrix.M43);
            Plane near = new Plane(x, y, z, w);
            near.Normalize();

            return new Frustum(ref right, ref left, ref bottom, ref top, ref far, ref near);
        }

        public Plane GetPlane(FrustumPlane frustumPlane)
        {
            // The enum value is used directly as the array index, so it must fall in 0..5 and
            // match the constructor's order, or the call throws IndexOutOfRangeException or
            // returns the wrong plane.
            return m_planes[(int)frustumPlane];
        }
        
        public ContainmentType Contains(Float3 point)
        {
            int inCount = 0;

            for (int i = 0; i < MAX_PLANES; i++)
            {
                // Calculate distance from point to current plane
                float result = (float)System.Math.Round(m_planes[i].Distance(point), 3);
                // Because of the rounding to three decimals, a point up to 0.0005 behind a plane
                // still counts as inside; a distance of -0.0004 rounds to zero and passes the >=
                // test.
                if (result >= 0.0f)
                {
                    ++inCount;
                }
            }

            // Disjoint comes only when the point is behind all six planes, and a point behind some
            // of them yields Intersects. Intersects(box) therefore compares the result against
            // Contains.
            if (inCount == 0)
                return ContainmentType.Disjoint;

            if (inCount == MAX_PLANES)
                return ContainmentType.Contains;

            return ContainmentType.Intersects;
        }

        public ContainmentType Contains(BoundingSphere bs)
        {
            int inCount = 0;
            for (int i = 0; i < MAX_PLANES; i++)
            {
                // Calculate distance from point to current plane
                float result = m_planes[i].Distance(bs.Center);
                // The sphere is Disjoint as soon as it lies wholly behind any single plane. With
                // radius 2, a center distance of -2 stops here, while a distance of 1 neither
                // rejects the sphere nor counts it as inside.
                if (result <= -bs.Radius)
                {
                    return ContainmentType.Disjoint;
                }

                if (result >= bs.Radius)
                {
                    ++inCount;
                }
            }

            if (inCount == MAX_PLANES)
            {
                // Point was inside of all the planes so we are unculled.
                return ContainmentType.Contains;
            }

            return ContainmentType.Intersects;
        }

        public ContainmentType Contains(BoundingBoxN<Float3> bb)
        {
            int inCount = 0;
            

            // The corner count comes from GetCorners, and one six-entry distance array is kept per
            // corner for the plane-by-plane check below.
            var corners = bb.GetCorners();
            var distances = new List<float[]>(corners.Length);

            // The loop reads every corner that GetCorners returns.
            for (int i = 0; i < corners.Length; i++)
            {
                // IsPointInside fills every entry of tempResult with that plane's distance.
                if (IsPointInside(corners[i], out float[] tempResult))
                {
                    // IsPointInside needs every distance strictly positive, so a corner lying
                    // exactly on a plane is not counted here.
                    inCount++;
                }
                distances.Add(tempResult);
            }

            switch (inCount)
            {
                // With no corner fully inside, Disjoint is returned when every corner lies
                // behind the same plane.
                case 0:
                {
                    for (int p = 0; p < MAX_PLANES; p++)
                    {
                        bool allBehind = true;
                        foreach (float[] distance in distances)
                        {
                            // The comparison also makes NaN distances count as negative.
                            if (distance[p] >= 0)
                            {
                                allBehind = false;
                                break;
                            }
                        }
                        if (allBehind)
                            return ContainmentType.Disjoint;
                    }
                    // Corners that are outside different planes, with no single plane having all
                    // of them behind it, fall through to Intersects.
                    return ContainmentType.Intersects;
                }
                // Contains is returned only when all corners lie inside.
                case int n when n == corners.Length:
                    return ContainmentType.Contains;
                default:
                    return ContainmentType.Intersects;
            }

        }

        /// <summary>
        /// На текущий момент работает ТОЛЬКО с BSP деревом.
        /// </summary>
        public bool Intersects(BoundingSphere bs)
        {
            // Uses the same rejection rule as Contains(BoundingSphere) without the inside count:
            // false only when the sphere lies wholly behind some plane.
            for (var i = 0; i < MAX_PLANES; i++)
            {
                // Calculate distance from point to current plane
                float result = m_planes[i].Distance(bs.Center);
                if (result <= -bs.Radius)
                {
                    return false;
                }
            }
            return true;
        }

        public bool Intersects(BoundingBoxN<Float3> bb)
        {
            // The cheapest checks come first: the box center or any corner being inside all six
            // planes, with the rounding of Contains(Float3), is enough.
            if (this.Contains(bb.GetCenter()) == ContainmentType.Contains)
            {
                return true;
            }
            foreach (var corner in bb.GetCorners())
            {
                if (this.Contains(corner) == ContainmentType.Contains)
                {
                    return true;
                }
            }

            // Each box face plane is then tested against the four lines where a left or right
            // plane meets a bottom or top plane, each stretched 10000 units so it can reach faces
            // far from the points IntersectPlanes returns.
            foreach (Plane boundingPlane in bb.GetPlanes())
            {
                if (FoundNearestLines(bb, boundingPlane, FrustumPlane.Left, FrustumPlane.Bottom, 10000))
                    return true;
                if (FoundNearestLines(bb, boundingPlane, FrustumPlane.Left, FrustumPlane.Top, 10000))
                    return true;
                if (FoundNearestLines(bb, boundingPlane, FrustumPlane.Right, FrustumPlane.Bottom, 10000))
                    return true;
                if (FoundNearestLines(bb, boundingPlane, FrustumPlane.Right, FrustumPlane.Top, 10000))
                    return true;
            }

            var corners = bb.GetCorners();

            // Walks consecutive corner pairs (0,1), (1,2) and on up to the last two, and
            // intersects each segment with every frustum plane; a crossing point inside the
            // frustum proves overlap.
            for (int i = 0; i < corners.Length; i++)
            {
                if (i >= corners.Length - 1)
                    break;

                var current = corners[i];
                var next = i < corners.Length - 1 ? corners[i + 1] : corners[i - 1];

                foreach (Plane plane in m_planes)
                {
                    var intersection = plane.Intersect(current, next);
                    if (intersection.IsNan())
                        continue;

                    if (this.Contains(intersection) == ContainmentType.Contains)
                        return true;
                }
            }

            // Reaching this line means no tested center, corner, plane line or segment crossing
            // lay inside the frustum.
            return false;
        }

        /// <summary>
        /// Takes the line shared by frustum planes a and b from the two points IntersectPlanes
        /// returns and intersects it with one box face plane. Each endpoint is moved length units
        /// along the line, p1 toward and past p2 and p2 toward and past p1, so points d apart with
        /// length 10000 give a segment 2×10000 − d long. The hit counts only if it lies in the box
        /// and is not behind the far plane, tested by wrapping the point in a zero-size box.
        /// </summary>
        private bool FoundNearestLines(BoundingBoxN<Float3> bbox, Plane boundingPlane, FrustumPlane a, FrustumPlane b,  int length = 1)
        {
            Plane left = GetPlane(a);
            Plane bottom = GetPlane(b);

            Plane.IntersectPlanes(left, bottom, out var p1, out var p2);
            Float3 direction = p1 - p2;
            direction = direction.Normalize();

            Float3 newA = p1 - direction * length;
            Float3 newB = p2 + direction * length;

            Float3 intersection = boundingPlane.Intersect(newA, newB);
            if (intersection.IsNan())
                return false;

            return bbox.Contains(intersection)
                   && Plane.Intersects(this.GetPlane(FrustumPlane.Far), new BoundingBoxN<Float3>(intersection, intersection)) != PlaneIntersectionType.Back;
        }

        /// <summary>
        /// Requires a strictly positive distance to all six planes; the out array is indexed like
        /// m_planes, and Contains(box) reads it plane by plane.
        /// </summary>
        public bool IsPointInside(Float3 point, out float[] distances)
        {
            // Fills the distance to every plane, even after a failing one.
            distances = new float[6];
            bool inside = true;
            for (var i = 0; i < MAX_PLANES; i++)
            {
                distances[i] = m_planes[i].Distance(point);
                if (distances[i] <= 0)
                {
                    inside = false;
                }
            }
            return inside;
        }

        public void Narrow(BoundingBoxN<Float3> bb)
        {
            Narrow(ref bb);
        }

        public void Narrow(ref BoundingBoxN<Float3> bb)
        {
            Float3[] corners = bb.GetCorners();

            // Only the four side planes are replaced, computed from the box corners with indices
            // 0,1 and 2,3 passed as pairs; near and far stay as they are. Every copy of this
            // struct shares the array and sees the change, so Clone first to keep the original.
            Plane.AdjacentIsoscelesPlanes(corners, m_planes[0], m_planes[1], out Plane left, out Plane right);
            Plane.AdjacentIsoscelesPlanes(corners, m_planes[2], m_planes[3], out Plane bottom, out Plane top);

            m_planes[0] = left;
            m_planes[1] = right;
            m_planes[2] = bottom;
            m_planes[3] = top;
        }

        public Frustum Clone()
        {
            // Reads all six planes and passes them to the constructor, which makes a fresh array,
            // so a later Narrow on either frustum leaves the other unchanged.
            var right  = GetPlane(FrustumPlane.Right);
            var left   = GetPlane(FrustumPlane.Left);
            var bottom = GetPlane(FrustumPlane.Bottom);
            var top    = GetPlane(FrustumPlane.Top);
            var far    = GetPlane(FrustumPlane.Far);
            var near   = GetPlane(FrustumPlane.Near);

            return new Frustum(ref right, ref left, ref bottom, ref top, ref far, ref near);
        }
    }
}
