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
        BumpedOrExtruded = 6,
        /// <summary>
        /// Flat tiles (3D tiles off); the name used by the CylaRex export.
        /// </summary>
        Horizontal = Thin,
        /// <summary>
        /// Individual 3D tiles (3D tiles on); the name used by the CylaRex export.
        /// </summary>
        Individ = Extruded,
        /// <summary>
        /// Flat tiles, the group object viewer's name when tile generation is off.
        /// </summary>
        TilesGenerationDisabled = Thin,
        /// <summary>
        /// Individual 3D tiles, the group object viewer's name when tile generation is on.
        /// </summary>
        UseTilesGenerationAlgorightm2 = Extruded,
        /// <summary>
        /// Both the tile faces and their sides, for the room geometry preview.
        /// </summary>
        Both = ThinWithSides
    }
}
