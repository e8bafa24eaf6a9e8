namespace Priteza.Geom3D
{
    /// <summary>
    /// Top/Bottom where both values are XY values
    /// (BevelOrientationType tells whether Top/Bottom are inside or outside the parts XY surface)
    /// </summary>
    public enum BevelPositionType
    {
        /// <summary>
        /// +z axis (up)
        /// </summary>
        Top,
        /// <summary>
        /// -z axis (down)
        /// </summary>
        Bottom
    }
}
