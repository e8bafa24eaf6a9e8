using System;

namespace Priteza.Wrapper3D
{
    /// <summary>
    /// Combined values are bitwise unions of the single modes.
    /// </summary>
    [Flags]
    public enum TileGenerationMode
    {
        Thin = 1,
        Extruded = 2,
        Bumped = 4,
        /// <summary>
        /// 10 includes the Extruded bit 2, so a test for Extruded also matches this value.
        /// </summary>
        ThinWithSides = 10,
        /// <summary>
        /// 5 is Bumped | Thin.
        /// </summary>
        BumpedOrThin = 5,
        /// <summary>
        /// 6 is Bumped | Extruded.
        /// </summary>
        BumpedOrExtruded = 6
    }
}
