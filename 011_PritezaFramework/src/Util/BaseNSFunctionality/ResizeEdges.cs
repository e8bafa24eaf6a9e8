namespace Priteza.Framework.Util.BaseNSFunctionality
{
    /// <summary>
    /// Determines which way is possible to resize specific form.
    /// </summary>
    public enum ResizeEdges
    {
        /// <summary>
        /// Only TopLeft is explicit. The rest follow as 1 to 7, so keep the order.
        /// </summary>
        TopLeft = 0,
        LeftRightTop ,
        TopRight ,
        TopBottomLeft ,
        TopBottomRight ,
        BottomLeft ,
        LeftRightBottom ,
        BottomRight
    }
}
