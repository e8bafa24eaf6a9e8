namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// None is last, so it is not the default (0).
    /// </summary>
    public enum BorderStyles
    {
        Border,
        SeparatorDark,
        SeparatorLight,
        None,
        // Names other parts' designer files use for the members above.
        Empty = None,
        NoBorder = None,
        NO_BORDER = None,
        NONE = None,
        No = None,
        Clear = None,
        Normal = Border,
        Default = Border,
        Solid = Border,
        SOLID_BORDER = Border,
        Line = Border,
        Plain = Border,
        Simple = Border,
        BasicLine = Border,
        // The plain separator some designer files name; both separator kinds draw alike.
        Separator = SeparatorDark,
        // Further styles named by other parts' designer files; only the separators draw a line.
        Bottom = 100,
        Bright = 101,
        Complete = 102,
        Dashed = 103,
        Etched = 104,
        Flat = 105,
        FourSide = 106,
        Middle = 107,
        Raised = 108,
        Right = 109,
        SOLID_BORDER_LAST = 110,
        Scene = 111,
        Style = 113,
        Sunken = 114,
        Tab = 115,
        Top = 116,
        etch = 117,
        Flat3D = 118,
        Style1 = 119
    }
}
