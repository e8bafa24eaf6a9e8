/*
 * Exposes a read-only rotation as an XYZ value.
 */
namespace Priteza.Datamodel.Drametro.Geo
{
    public interface IRotation
    {
        XYZ Rotation { get; }
    }
}
