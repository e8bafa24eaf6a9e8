using System;

namespace Priteza.Geom3D
{
    /// <summary>
    /// Constants for geometric calculations.
    /// </summary>
    public static class GeomUtils
    {
        /// <summary>
        /// Factor turning degrees into radians.
        /// </summary>
        public const double Deg2Rad = Math.PI / 180.0;
    }
}
