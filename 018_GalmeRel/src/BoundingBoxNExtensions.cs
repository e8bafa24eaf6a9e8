using GalmeRel.Shapes2;

namespace GalmeRel
{
    /// <summary>
    /// Members of <see cref="BoundingBoxN{T}"/> that only make sense for one vector type.
    /// </summary>
    public static class BoundingBoxNExtensions
    {
        public static float Width(this BoundingBoxN<Float2> box) => box.Maximum.X - box.Minimum.X;

        public static float Height(this BoundingBoxN<Float2> box) => box.Maximum.Y - box.Minimum.Y;

        /// <summary>
        /// The eight corners: first the four of the maximum-Z face, then those of the minimum-Z
        /// face, each face in the order (minX, maxY), (maxX, maxY), (maxX, minY), (minX, minY), so
        /// consecutive corners share an edge within a face.
        /// </summary>
        public static Float3[] GetCorners(this BoundingBoxN<Float3> box)
        {
            Float3 min = box.Minimum;
            Float3 max = box.Maximum;
            return new[]
            {
                new Float3(min.X, max.Y, max.Z),
                new Float3(max.X, max.Y, max.Z),
                new Float3(max.X, min.Y, max.Z),
                new Float3(min.X, min.Y, max.Z),
                new Float3(min.X, max.Y, min.Z),
                new Float3(max.X, max.Y, min.Z),
                new Float3(max.X, min.Y, min.Z),
                new Float3(min.X, min.Y, min.Z),
            };
        }

        /// <summary>
        /// Box around the transformed box: all eight corners are transformed, so under a rotation
        /// the result still holds the whole transformed box.
        /// </summary>
        public static BoundingBoxN<Float3> Transform(this BoundingBoxN<Float3> box, Float4x4 transform)
        {
            Float3[] corners = box.GetCorners();
            return BoundingBoxN.FromPoints(Float3.TransformCoordinate(corners, ref transform));
        }

        /// <summary>
        /// The six face planes with outward normals, in the order +X, -X, +Y, -Y, +Z, -Z.
        /// </summary>
        public static Plane[] GetPlanes(this BoundingBoxN<Float3> box)
        {
            Float3 min = box.Minimum;
            Float3 max = box.Maximum;
            return new[]
            {
                new Plane(1f, 0f, 0f, -max.X),
                new Plane(-1f, 0f, 0f, min.X),
                new Plane(0f, 1f, 0f, -max.Y),
                new Plane(0f, -1f, 0f, min.Y),
                new Plane(0f, 0f, 1f, -max.Z),
                new Plane(0f, 0f, -1f, min.Z),
            };
        }
    }
}
