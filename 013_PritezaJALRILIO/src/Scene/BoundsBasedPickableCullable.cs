/*
 * Lets an object be picked and culled by its bounding sphere alone, without looking at its
 * geometry. A ray pick gives at most one hit, with the ray's distance to the sphere. The primitive
 * index and U/V of that hit are zero. A screen pick always reports no hit, and every polygon
 * counts as facing the ray. For bounds, the transform moves the sphere's center but keeps its
 * radius. The box is the sphere's box with all of its corners transformed.
 */
using System.Collections.Generic;
using GalmeRel;
using GalmeRel.Shapes2;

namespace Priteza.JALRILIO.Scene
{
    public sealed class BoundsBasedPickableCullable : IPickable, ICullable
    {
        private BoundingSphere m_boundingSphere;

        public BoundsBasedPickableCullable(BoundingSphere boundingSphere)
        {
            m_boundingSphere = boundingSphere;
        }

        public bool TestRayIntersection(Float4x4 transform, Ray<Float3> ray, out IntersectInformation[] hits)
        {
            var hitsList = new List<IntersectInformation>();
            float dist;
            var sphere = m_boundingSphere;
            // At most one hit is added, so hits has length 0 or 1 and the return value is just
            // whether the ray met the sphere.
            if (Intersect.Intersects(ray, sphere, out dist))
            {
                IntersectInformation info = new IntersectInformation();
                info.Distance = dist;
                // A sphere has no primitives or surface coordinates to report, so the index and
                // U/V are fixed at zero.
                info.PrimitiveIndex = 0;
                info.U = 0;
                info.V = 0;
                hitsList.Add(info);
            }
            hits = hitsList.ToArray();
            return hits.Length > 0;
        }

        public bool TestScreenIntersection(int x, int y, out IntersectInformation[] hits)
        {
            // An empty array rather than null, so callers can read hits.Length without a null
            // check.
            hits = new IntersectInformation[0];
            return false;
        }

        public bool CheckPolygonInFront(uint polygonNumber, Float3 rayDirectionInObjectSpace)
        {
            return true;
        }

        public BoundingSphere CalculateBoundingSphere(Float4x4 transform)
        {
            var center = Float3.TransformCoordinate(m_boundingSphere.Center, transform);
            return new BoundingSphere(center, m_boundingSphere.Radius);
        }

        public BoundingBoxN<Float3> CalculateBoundingBox(Float4x4 transform)
        {
            // All eight corners are transformed, so under rotation the box still encloses the
            // sphere.
            return m_boundingSphere.ToBoundingBox().Transform(transform);
        }
    }
}
