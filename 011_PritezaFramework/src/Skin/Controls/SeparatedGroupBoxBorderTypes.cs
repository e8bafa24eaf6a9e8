using System;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// None is the default value (0).
    /// </summary>
    public enum SeparatedGroupBoxBorderTypes
    {
        None,
        Line,
        Single,
        Double,
        // Names other parts' designer files use: the control's own default and the plain line.
        Default = Single,
        Solid = Single,
        // The separator line MiroTo's activation form names.
        Separator = Line,
        // The header border InsideLightTabPage's designer names.
        Tag = Single,
        // The viewer's settings dialog.
        HorizontalLineRaised = Line,
        // The level editor's wall page: a bottom line across the whole width.
        ExtendedWidth = Line,
        // Styles MiroTo's forms of other versions name; the box draws no border for them.
        Shadow = 4,
        Gradient = 5,
        Image = 6,
        TextStitched = 7,
        Outside = 8,
        // The sanitary browser's view settings dialog: no border, a thin line, a thick one.
        NONE = None,
        ONE_POINT = Single,
        THREE_POINT = Double,
        // The second border style 032's Drametro object part form names.
        Type2 = Single
    }
}
