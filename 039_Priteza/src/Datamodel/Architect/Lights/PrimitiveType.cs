/*
 * Light primitive shapes, numbered zero to three in declaration order.
 */
namespace Priteza.Datamodel.Architect.Lights
{
    public enum PrimitiveType
    {
        Sphere, Spot, Geometry, Rectangular
    }
}
