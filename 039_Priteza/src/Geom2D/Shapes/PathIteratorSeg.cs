using System.Drawing.Drawing2D;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Aktiver Bereich  (A-Q-Points)
    /// enthält Segmenttyp
    /// MoveTo=0
    /// LineTo=1
    /// QuadTo=2
    /// CubicTo=3
    /// Close=4
    /// </summary>
    public enum PathIteratorSeg
    {
        /// <summary>
        /// 0
        /// </summary>
        MoveTo = 0,
        /// <summary>
        /// 1
        /// </summary>
        LineTo = 1,
        /// <summary>
        /// 2
        /// </summary>
        QuadTo = 2,
        /// <summary>
        /// 3
        /// </summary>
        CubicTo = 3,
        /// <summary>
        /// 4
        /// </summary>
        Close = 4,
        SEG_CLOSE = Close,
        SEG_CUBICTO = CubicTo,
        SEG_LINETO = LineTo,
        SEG_MOVETO = MoveTo,
        SEG_QUADTO = QuadTo,
        SegClose = Close,
        SegLineto = LineTo,
        SegMoveto = MoveTo,
    }
}
