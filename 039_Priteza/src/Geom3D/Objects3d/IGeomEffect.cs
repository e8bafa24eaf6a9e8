namespace Priteza.Geom3D.Objects3d
{
    public interface IGeomEffect
    {
        /// <summary>
        /// Shows any effect that is adopted to a geometry
        /// - converting functions such as extrusion are
        ///   not returned.
        /// </summary>
        string GetEffectType();

        /// <summary>
        /// Clone of certain effect information (eg texture, shininess)
        /// </summary>
        IGeomEffect Clone();
    }
}
