using System.Drawing.Drawing2D;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// PathIteratorWindRule
    /// gibt an, wie intern Shape
    /// zwischen Aussen- und Innnflaeche unterscheiden.
    /// Bei JAVA: WIND_NON_ZERO und WIND_EVEN_ODD
    /// EvenOdd=0 ist WIND_EVEN_ODD
    /// NonZero=1 ist WIND_NON_ZERO
    /// </summary>
    public enum PathIteratorWindRule
    {
        /// <summary>
        /// 0
        /// </summary>
        EvenOdd = 0,
        /// <summary>
        /// 1
        /// </summary>
        NonZero = 1
    }
}
