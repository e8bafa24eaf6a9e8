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
        CreateOnInner = 8,
        CreateOnOuter = 9,
        DownRight = 10,
        Line = 11,
        MiddleAxis = Center,
        Mitered = 13,
        ON_BORDER = 14,
        Round = 15,
        SUBTRACT = 16,
        TopLeft = 17,
        ToTheExterior = 18,
        ToTheInterior = 19,
    }
}
