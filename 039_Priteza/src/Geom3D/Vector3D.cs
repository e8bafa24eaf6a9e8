namespace Priteza.Geom3D
{
    public struct Vector3D { }
}
