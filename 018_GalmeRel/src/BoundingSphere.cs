using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GalmeRel.Shapes2;

namespace GalmeRel
{
    /// <summary>
    /// Sphere given by centre and radius, used for culling and as a cheap first hit test.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct BoundingSphere : IEquatable<BoundingSphere>
    {
        public Float3 Center;
        public float Radius;

        public BoundingSphere(Float3 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        /// <summary>
        /// Sphere around the box: centred on it, reaching its corners.
        /// </summary>
        public static BoundingSphere FromBox(BoundingBoxN<Float3> box)
        {
            Float3 center = box.GetCenter();
            return new BoundingSphere(center, Float3.Distance(center, box.Maximum));
        }

        /// <summary>
        /// Sphere centred on the points' bounding box that reaches the farthest point; it encloses
        /// every point but need not be the smallest such sphere. Throws on no points.
        /// </summary>
        public static BoundingSphere FromPoints(IList<Float3> points)
        {
            Float3 center = BoundingBoxN.FromPoints((IEnumerable<Float3>)points).GetCenter();
            float radiusSquared = 0f;
            foreach (Float3 point in points)
            {
                float distanceSquared = Float3.DistanceSquared(center, point);
                if (distanceSquared > radiusSquared)
                    radiusSquared = distanceSquared;
            }

            return new BoundingSphere(center, (float)Math.Sqrt(radiusSquared));
        }

        /// <summary>
        /// The sphere under a transform: the centre moves with it, and the radius grows by the
        /// transform's largest axis scale, so the sphere still holds what it held.
        /// </summary>
        public BoundingSphere Transform(Float4x4 transform)
        {
            float scale = Math.Max(new Float3(1, 0, 0).TransformNormal(transform).Length(),
                Math.Max(new Float3(0, 1, 0).TransformNormal(transform).Length(),
                    new Float3(0, 0, 1).TransformNormal(transform).Length()));
            return new BoundingSphere(Center.TransformCoordinate(transform), Radius * scale);
        }

        /// <summary>
        /// The axis-aligned cube that just holds the sphere.
        /// </summary>
        public BoundingBoxN<Float3> ToBoundingBox()
        {
            var extent = new Float3(Radius);
            return new BoundingBoxN<Float3>(Center - extent, Center + extent);
        }

        /// <summary>
        /// Smallest sphere that holds both spheres.
        /// </summary>
        public static BoundingSphere Merge(BoundingSphere value1, BoundingSphere value2)
        {
            Float3 difference = value2.Center - value1.Center;
            float distance = difference.Length();

            // One sphere already holds the other.
            if (distance + value2.Radius <= value1.Radius)
                return value1;
            if (distance + value1.Radius <= value2.Radius)
                return value2;

            float radius = (distance + value1.Radius + value2.Radius) / 2f;
            Float3 center = value1.Center + difference * ((radius - value1.Radius) / distance);
            return new BoundingSphere(center, radius);
        }

        /// <summary>
        /// Contains when the second sphere lies wholly inside the first, Disjoint when they do not
        /// touch, Intersects otherwise.
        /// </summary>
        public static ContainmentType Contains(BoundingSphere sphere1, BoundingSphere sphere2)
        {
            float distance = Float3.Distance(sphere1.Center, sphere2.Center);
            if (distance > sphere1.Radius + sphere2.Radius)
                return ContainmentType.Disjoint;
            if (distance + sphere2.Radius <= sphere1.Radius)
                return ContainmentType.Contains;
            return ContainmentType.Intersects;
        }

        /// <summary>
        /// Ray test as in <see cref="Intersect.Intersects(Ray{Float3}, BoundingSphere, out float)"/>.
        /// </summary>
        public static bool Intersects(BoundingSphere sphere, Ray<Float3> ray, out float distance)
        {
            return Intersect.Intersects(ray, sphere, out distance);
        }

        public static bool operator ==(BoundingSphere left, BoundingSphere right) => left.Equals(right);

        public static bool operator !=(BoundingSphere left, BoundingSphere right) => !left.Equals(right);

        public bool Equals(BoundingSphere other) => Center == other.Center && Radius == other.Radius;

        public override bool Equals(object obj) => obj is BoundingSphere other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                return (Center.GetHashCode() * 397) ^ Radius.GetHashCode();
            }
        }

        public override string ToString() => string.Format("Center:{0} Radius:{1}", Center, Radius);
    }
}
