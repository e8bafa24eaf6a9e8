/*
 * Holds the fixed settings of a cube reflection map: position, global flag, quality, geometry
 * proxy and linked object ID, with an axis-aligned box as one kind of proxy.
 */
using GalmeRel;

namespace Priteza.JALRILIO.Portals
{
    public class CubeReflectionMapAabbProxy : ICubeReflectionMapGeometryProxy
    {
        /// <summary>
        /// A public field, so unlike the map's get-only properties it can be reassigned after
        /// construction.
        /// </summary>
        public BoundingBoxN<Float3> Aabb;
        public CubeReflectionMapAabbProxy(BoundingBoxN<Float3> aabb) => Aabb = aabb;
    }

    public class CubeReflectionMap
    {
        public Float3 Position { get; }
        public bool IsGlobal { get; }
        public CubeReflectionMapQuality Quality { get; }
        public ICubeReflectionMapGeometryProxy Proxy { get; }
        public int LinkedObjectID { get; }

        public CubeReflectionMap(Float3 position, bool isGlobal, CubeReflectionMapQuality quality, ICubeReflectionMapGeometryProxy proxy, int linkedObjectID)
        {
            Position = position;
            IsGlobal = isGlobal;
            Quality = quality;
            Proxy = proxy;
            LinkedObjectID = linkedObjectID;
        }
    }
}
