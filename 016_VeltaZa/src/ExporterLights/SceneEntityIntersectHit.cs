/*
 * Describes a ray hit on a scene entity and turns it into pick data. CreatePickInfo rebuilds the
 * hit point from the triangle's corners and the hit's U and V values. CheckFrontSidePicked moves
 * the ray into the entity's local space before testing the polygon. CheckHitHasGeometry reports
 * visibility and double-siding from the entity, and a negative ObjectID marks a hit without
 * geometry.
 */
using Priteza.JALRILIO.Scene;
using Priteza.Wrapper3D;
using System;
using System.Linq;
using Priteza.Geom3D;
using GalmeRel;

namespace ExporterLights
{
    class SceneEntityIntersectHit : VeltaZa.Exporter.IntersectHit
    {
        /// <summary>
        /// Scene entity representing the picked object.
        /// </summary>
        public SceneEntity Entity { get; private set; }

        /// <summary>
        /// Creates an instance of the SceneEntityIntersectHit class.
        /// </summary>
        public SceneEntityIntersectHit(SceneEntity effect, int objectID, uint polygonNumber, float texU, float texV, float distance) :
            base(objectID, polygonNumber, texU, texV, distance)
        {
            this.Entity = effect;
        }

        /// <summary>
        /// Creates a new instance of PickInfo class.
        /// </summary>
        /// <param name="associatedObject">Object to associate pick to.</param>
        /// <returns>Created PickInfo.</returns>
        public override Priteza.Geom3D.PickInfo CreatePickInfo(object associatedObject)
        {
            Float3 point, a, b, c;

            // A null entity, or a pickable other than TriangleMesh, gives a zero point and zero
            // corners instead of failing.
            if (Entity != null && Entity.Pickable is TriangleMesh quad)
            {
                // PolygonNumber counts triangles, so its corners are three consecutive indices:
                // triangle 2 reads indices 6, 7 and 8.
                int idxa = quad.Indices[PolygonNumber * 3];
                int idxb = quad.Indices[PolygonNumber * 3 + 1];
                int idxc = quad.Indices[PolygonNumber * 3 + 2];

                a = quad.Points[idxa];
                b = quad.Points[idxb];
                c = quad.Points[idxc];

                var u = U;
                var v = V;
                // The weights are 1 - u - v for a, v for b and u for c; u = 0.2 and v = 0.3 give
                // 0.5a + 0.3b + 0.2c.
                Float3 barycentricCoordinates = ((1 - v - u) * a) + (v * b) + (u * c);

                var transform = Entity.Transform;
                // Only the point is moved to world space; the corners a, b and c are passed on in
                // object space.
                point = Float3.TransformCoordinate(barycentricCoordinates, transform);
            }
            else
            {
                point = a = b = c = Float3.Zero;
            }
            
            return new Priteza.Geom3D.PickInfo(
                associatedObject, point.ToGeom3DPoint3DRightBackwardUp(),
                Distance, a.ToGeom3DPoint3DRightBackwardUp(), b.ToGeom3DPoint3DRightBackwardUp(), c.ToGeom3DPoint3DRightBackwardUp());
        }

        /// <summary>
        /// Check if ray has hit the triangle from front side.
        /// </summary>
        /// <param name="rayDirection">Direction of ray to check.</param>
        /// <returns>True if ray hits front side.</returns>
        public override bool CheckFrontSidePicked(Float3 rayDirection)
        {
            if (ObjectID < 0)
            {
                throw new InvalidOperationException("IntersetHit has no geometry.");
            }
            
            if (Entity?.Pickable == null)
            {
                throw new NullReferenceException("Can`t check front side picked");
            }

            var matWorldInverse = Entity.Transform;
            matWorldInverse.Invert();
            // TransformNormal ignores translation, so only the direction is carried into the
            // mesh's local space, where the polygon test runs.
            Float3 rayDir = Float3.TransformNormal(rayDirection, matWorldInverse);

            return Entity.Pickable.CheckPolygonInFront(PolygonNumber, rayDir);
        }

        public override bool CheckHitHasGeometry(out bool isVisible, out bool isDoublesided)
        {
            if (ObjectID >= 0)
            {
                isVisible = Entity.IsEnabled;
                Entity.Parameters.TryGetParameter("Doublesided", out isDoublesided);

                return true;
            }
            else
            {
                isVisible = false;
                isDoublesided = false;
                return false;
            }
        }
    }
}
