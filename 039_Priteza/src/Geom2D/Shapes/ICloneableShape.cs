using System.Drawing.Drawing2D;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Interface for cloneable shapes
    /// </summary>
    public interface ICloneableShape
    {
        /// <summary>
        /// Returns a new Shape that is a copy of this one.
        /// </summary>
        Shape Copy();
    }
}
