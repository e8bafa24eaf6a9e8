/*
 * A plain data holder: a scene bounding sphere, per-entity spheres and boxes, an entity hash code
 * and an edit ID.
 */
using GalmeRel;

namespace Priteza.JALRILIO.Scene
{
    public class SceneEntitiesBounds
    {
        public BoundingSphere SceneBounds;
        public BoundingSphere[] EntitiesBounds;
        public BoundingBoxN<Float3>[] EntitiesBBoxes;
        public int EntitiesHashCode;
        public int SceneEditID;
    }
}
