namespace Priteza.JALRILIO.Portals
{
    /// <summary>Geometry that bounds the area a cube reflection map reflects.</summary>
    public interface ICubeReflectionMapGeometryProxy
    {
    }
}
