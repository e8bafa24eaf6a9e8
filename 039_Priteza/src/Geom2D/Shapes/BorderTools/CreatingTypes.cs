namespace Priteza.Geom2D.Shapes.BorderTools
{
    /// <summary>
    /// Side of the reference line on which a border is built.
    /// </summary>
    public enum CreatingTypes
    {
        Left,
        Right,
        Center,
        ADD = 3,
        Border = 4,
        Concave = 5,
        Convex = 6,
        CreateOnCenter = Center,
        // Inner and interior are the side Right builds on (inside a closed outline, the RelativeCCW +1
        // side of a line); outer and exterior the side of Left.
        CreateOnInner = Right,
        CreateOnOuter = Left,
        DownRight = 10,
        Line = 11,
        MiddleAxis = Center,
        Mitered = 13,
        ON_BORDER = 14,
        Round = 15,
        SUBTRACT = 16,
        TopLeft = 17,
        ToTheExterior = Left,
        ToTheInterior = Right,
    }
}
