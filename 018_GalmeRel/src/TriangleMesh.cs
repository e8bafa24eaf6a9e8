/*
 * Holds an indexed or unindexed triangle list with optional per-vertex normals and texture
 * coordinates, and answers picking and culling queries about it. The box and sphere around the
 * points are computed once at construction and later moved by a transform on request. Ray tests
 * run a transformed ray against the untransformed vertices. Combine, Invert, Center and Transform
 * leave this mesh as it is and return a new mesh.
 */
using System;
using System.Linq;
using GalmeRel.Shapes2;
using Alpha;
using JetBrains.Annotations;

namespace GalmeRel
{
    /// <summary>
    /// Represents a 3D triangle mesh.
    /// </summary>
    public class TriangleMesh : IPickable, ICullable
    {
        /// <summary>
        /// These bounds of Points are cached by the two-argument constructor, which every
        /// constructor path runs.
        /// </summary>
        private BoundingSphere boundingSphere;
        private BoundingBoxN<Float3> boundingBox;

        public readonly Float3[] Points;

        public readonly Float3[] Normals;

        public readonly Float2[] TextureCoordinates;

        public readonly int[] Indices;

        /// <summary>
        /// Chains to the two-argument constructor first, so the bounds are computed before the
        /// checks below run.
        /// </summary>
        public TriangleMesh(Float3[] points, Float3[] normals, Float2[] textureCoordinates, int[] indices)
            : this(points, indices)
        {
            if (points == null || points.Length < 1)
                throw new ArgumentNullException(nameof(points));
            // Indices must describe whole triangles: at least three and a multiple of three, so 6
            // passes and 7 fails.
            if (indices == null || indices.Length < 3 || indices.Length % 3 != 0)
                throw new ArgumentNullException(nameof(indices));

            this.Normals = normals;
            this.TextureCoordinates = textureCoordinates;
        }

        public TriangleMesh(Float3[] points, int[] indices)
        {
            this.Points = points;
            this.Indices = indices;

            this.boundingBox = BoundingBoxN.FromPoints(Points);
            this.boundingSphere = BoundingSphere.FromBox(boundingBox);
        }

        [System.Diagnostics.Contracts.Pure]
        public bool HasNormals { get { return Normals != null; } }
        [System.Diagnostics.Contracts.Pure]
        public bool HasTextureCoordinates { get { return TextureCoordinates != null; } }

        [Pure]
        public TriangleMesh Center()
        {
            var boundingBox = BoundingBoxN.FromPoints(this.Points);
            Float3 center = boundingBox.GetCenter();

            // Moves the points so the center of their box lies at the origin; normals pass through
            // unchanged because a translation does not turn them.
            return this.Transform(p => Float3.Subtract(p, center), n => n);
        }

        [Pure]
        public TriangleMesh Combine(TriangleMesh other)
        {
            // Both meshes must carry the same optional arrays, or the merged normals and texture
            // coordinates would not line up with the merged points.
            if (this.HasNormals != other.HasNormals || this.HasTextureCoordinates != other.HasTextureCoordinates)
                throw new InvalidOperationException();

            Float3[] newPoints = Points.Concat(other.Points);
            Float3[] newNormals = null;
            Float2[] newTextureCoordinates = null;

            if (this.HasNormals)
                newNormals = Normals.Concat(other.Normals);
            if (HasTextureCoordinates)
                newTextureCoordinates = TextureCoordinates.Concat(other.TextureCoordinates);
            int[] newIndices = Indices.Concat(other.Indices);
            // Indices copied from other are offset by this mesh's point count: with 4 points here,
            // other's index 0 becomes 4.
            for (int indice = Indices.Length; indice < newIndices.Length; indice++)
            {
                newIndices[indice] += Points.Length;
            }

            return new TriangleMesh(newPoints, newNormals, newTextureCoordinates, newIndices);
        }

        [Pure]
        public TriangleMesh Invert()
        {
            int[] newIndices = new int[Indices.Length];
            // Swaps the second and third index of each triangle, reversing its winding: (0, 1, 2)
            // becomes (0, 2, 1), so the cross-product normal used by the front-side checks points
            // the other way.
            for (int i = 0; i < Indices.Length; i += 3)
            {
                newIndices[i] = Indices[i];
                newIndices[i + 1] = Indices[i + 2];
                newIndices[i + 2] = Indices[i + 1];
            }

            return new TriangleMesh(Points, Normals, TextureCoordinates, newIndices);
        }

        [Pure]
        public TriangleMesh Transform(Float4x4 transform)
        {
            return Transform(a => a.TransformCoordinate(transform), a => a.TransformNormal(transform));
        }

        [Pure]
        public TriangleMesh Transform(Func<Float3, Float3> transformCoordinate, Func<Float3, Float3> transformNormal)
        {
            Float3[] newPoints = Points.Select(transformCoordinate).ToArray();
            Float3[] newNormals = null;
            if (Normals != null)
                newNormals = Normals.Select(transformNormal).ToArray();
            // Indices and TextureCoordinates are passed on as the same arrays, so the new mesh
            // shares them with this one.
            return new TriangleMesh(newPoints, newNormals, TextureCoordinates, Indices);
        }

        /// <summary>
        /// Transforms the sphere cached at construction instead of visiting the points again.
        /// </summary>
        public BoundingSphere CalculateBoundingSphere(Float4x4 transform)
        {
            return boundingSphere.Transform(transform);
        }

        /// <summary>
        /// All eight corners are transformed, so under a rotation the result still encloses the
        /// transformed mesh.
        /// </summary>
        public BoundingBoxN<Float3> CalculateBoundingBox(Float4x4 transform)
        {
            return boundingBox.Transform(transform);
        }

        /// <summary>
        /// Returns every hit in triangle order, not sorted by distance. The sphere test uses the
        /// original ray against the transformed bounds. Triangles are tested with the ray from
        /// MathF.TransformRayToCoordinateSpace against untransformed vertices, so Distance, U and V
        /// come from that space.
        /// </summary>
        public bool TestRayIntersection(Float4x4 transform, Ray<Float3> ray, out IntersectInformation[] hits)
        {
            var result = new System.Collections.Generic.List<IntersectInformation>();
            float distance;
            BoundingSphere boundingSphere = CalculateBoundingSphere(transform);

            var transformRay = MathF.TransformRayToCoordinateSpace(ray, transform);

            // If the ray misses the transformed sphere, no triangle is tested and no hits are
            // returned.
            if (Intersect.Intersects(ray, boundingSphere, out distance))
            {
                if (Indices != null && Indices.Length != 0)
                {
                    for (uint i = 0; i < Indices.Length; i += 3)
                    {
                        Float3 v0 = Points[Indices[(int)i]];
                        Float3 v1 = Points[Indices[(int)i + 1]];
                        Float3 v2 = Points[Indices[(int)i + 2]];

                        float u, v;
                        if (Intersect.Intersects(transformRay, v0, v1, v2, out distance, out u, out v))
                        {
                            // The hit point is rebuilt from barycentric weights (1 - u - v, v, u),
                            // since Intersect's U weights the third vertex and V the second, in
                            // object space, then moved to world space. The unindexed branch
                            // leaves Point at its default.
                            Float3 location = Float3.TransformCoordinate((1.0f - u - v) * v0 + v * v1 + u * v2, transform);

                            // PrimitiveIndex counts triangles, so the triangle starting at index 6
                            // is primitive 2; GetPrimitiveVertices maps it back to its corners.
                            var intersectInfo = new IntersectInformation()
                            {
                                Distance = distance,
                                Point = location,
                                PrimitiveIndex = i / 3u,
                                U = u,
                                V = v,
                                
                            };
                            result.Add(intersectInfo);
                        }
                    }
                }
                else
                {
                    //no indices
                    for (uint i = 0; i < Points.Length; i += 3)
                    {
                        // Without indices, each run of three consecutive points forms one
                        // triangle.
                        Float3 v0 = Points[i];
                        Float3 v1 = Points[i + 1];
                        Float3 v2 = Points[i + 2];

                        float u, v;
                        if (Intersect.Intersects(transformRay, v0, v1, v2, out distance, out u, out v))
                        {
                            var intersectInfo = new IntersectInformation()
                            {
                                Distance = distance,
                                PrimitiveIndex = i / 3u,
                                U = u,
                                V = v,

                            };
                            result.Add(intersectInfo);
                        }
                    }
                }
            }
            hits = result.ToArray();
            return hits.Length != 0;
        }

        public bool TestScreenIntersection(int x, int y, out IntersectInformation[] hits)
        {
            // Always reports no hits and an empty array.
            hits = new IntersectInformation[0];
            return false;
        }

        public bool CheckPolygonInFront(uint polygonNumber, Float3 rayDirectionInObjectSpace)
        {
            // Reads the triangle through Indices only, unlike GetPrimitiveVertices.
            int i0 = this.Indices[polygonNumber * 3];
            int i1 = this.Indices[polygonNumber * 3 + 1];
            int i2 = this.Indices[polygonNumber * 3 + 2];

            Float3 v0 = this.Points[i0];
            Float3 v1 = this.Points[i1];
            Float3 v2 = this.Points[i2];

            // The face normal is the cross product of (v1 - v0) and (v2 - v0), so the result
            // depends on winding. A negative dot means the face turns toward the ray, and edge-on
            // faces count as not in front.
            var normal = Float3.Cross(Float3.Subtract(v1, v0), Float3.Subtract(v2, v0));
            var dot = Float3.Dot(normal, rayDirectionInObjectSpace);
            return dot < 0.0f;
        }

        /// <summary>
        /// Unlike CheckPolygonInFront, this works in transformed space: the face normal is moved by
        /// the transform, normalized and compared with direction, and a dot of exactly zero counts
        /// as a front-side hit.
        /// </summary>
        public bool CheckFrontSideHit(IntersectInformation hit, ref Float3 direction, ref Float4x4 transform)
        {
            Float3 v0, v1, v2;
            this.GetPrimitiveVertices(hit.PrimitiveIndex, out v0, out v1, out v2);
            var normal = Float3.Cross(Float3.Subtract(v1, v0), Float3.Subtract(v2, v0));
            normal = Float3.TransformNormal(normal, transform);
            normal = normal.Normalize();

            var value = Float3.Dot(normal, direction);
            return value <= 0.0f;
        }

        /// <summary>
        /// Maps a triangle number to its corners through Indices when any exist, otherwise to three
        /// consecutive points; triangle 2 uses positions 6, 7 and 8.
        /// </summary>
        public void GetPrimitiveVertices(uint primitiveIndex, out Float3 v0, out Float3 v1, out Float3 v2)
        {
            if (Indices != null && Indices.Length != 0)
            {
                v0 = Points[Indices[primitiveIndex * 3]];
                v1 = Points[Indices[primitiveIndex * 3 + 1]];
                v2 = Points[Indices[primitiveIndex * 3 + 2]];
            }
            else
            {
                v0 = Points[primitiveIndex * 3];
                v1 = Points[primitiveIndex * 3 + 1];
                v2 = Points[primitiveIndex * 3 + 2];
            }
        }

        /// <summary>
        /// Bakes the transform into new point and normal arrays with Float3's array overloads,
        /// reusing the texture coordinates and indices.
        /// </summary>
        public static TriangleMesh CompileTransfrom(TriangleMesh mesh, ref Float4x4 transfrom)
        {
            Float3[] transfromPoits = Float3.TransformCoordinate(mesh.Points, ref transfrom);
            Float3[] transfromNormals = Float3.TransformNormal(mesh.Normals, ref transfrom);

            return new TriangleMesh(transfromPoits, transfromNormals, mesh.TextureCoordinates, mesh.Indices);
        }
    }
}
