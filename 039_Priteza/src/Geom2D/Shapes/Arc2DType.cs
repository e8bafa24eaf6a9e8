using System;
using System.Drawing.Drawing2D;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Type des Arc2D
    /// </summary>
    public enum Arc2DType
    {
        /// <summary>
        /// Offener Bogen
        /// </summary>
        Open,
        /// <summary>
        /// Kreisstueck
        /// </summary>
        Chord,
        /// <summary>
        /// Tortenstueck
        /// </summary>
        Pie
    }
}
