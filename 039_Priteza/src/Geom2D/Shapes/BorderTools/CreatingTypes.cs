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
        CreateOnCenter = 7,
        CreateOnInner = 8,
        CreateOnOuter = 9,
        DownRight = 10,
        Line = 11,
        MiddleAxis = 12,
        Mitered = 13,
        ON_BORDER = 14,
        Round = 15,
        SUBTRACT = 16,
        TopLeft = 17,
        ToTheExterior = 18,
        ToTheInterior = 19,
    }
}
