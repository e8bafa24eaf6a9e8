/*
 * Internal signed position scale, symmetric around Inside (0), from -2 to 2.
 */
using System.Drawing.Drawing2D;

namespace Priteza.Geom2D.Shapes
{
    enum QuadCurve2DPos
    {
        Below = -2,
        LowEdge = -1,
        Inside = 0,
        HighEdge = 1,
        Above = 2
    }
}
