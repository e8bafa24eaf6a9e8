namespace Priteza.Geom2D.Shapes.BorderTools
{
    /// <summary>
    /// Side of the reference line on which a border is built.
    /// </summary>
    public enum CreatingTypes
    {
        Left,
        Right,
        Center
    }
}
