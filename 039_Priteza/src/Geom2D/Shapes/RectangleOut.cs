/*
 * One bit per side, so sides combine by OR; Left|Top is 3.
 */
using System;
using System.Drawing.Drawing2D;

namespace Priteza.Geom2D.Shapes
{
    [Flags]
    public enum RectangleOut
    {
        Left = 0x1,
        Top = 0x2,
        Right = 0x4,
        Bottom = 0x8
    }
}
