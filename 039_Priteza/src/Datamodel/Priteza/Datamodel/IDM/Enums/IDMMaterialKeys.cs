namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Defines the <see cref="IDMMaterialKeys" />
    /// </summary>
    public enum IDMMaterialKeys
    {
        /// <summary>
        /// Defines the None
        /// </summary>
        None = 0,

        /// <summary>
        /// Defines the Plastic
        /// </summary>
        Plastic = 1,

        /// <summary>
        /// Defines the Corean
        /// </summary>
        Corean = 2,

        /// <summary>
        /// Defines the Wood
        /// </summary>
        Wood = 3,

        /// <summary>
        /// Defines the NaturalStone
        /// </summary>
        NaturalStone = 4,

        /// <summary>
        /// Defines the Metal
        /// </summary>
        Metal = 5,

        /// <summary>
        /// Defines the Tiles
        /// </summary>
        Tiles = 6,

        /// <summary>
        /// Defines the Glass
        /// </summary>
        Glass = 7,

        /// <summary>
        /// Defines the CompositeMaterial
        /// </summary>
        CompositeMaterial = 8,

        /// <summary>
        /// Defines the StainlessSteel
        /// </summary>
        StainlessSteel = 9,

        /// <summary>
        /// Defines the Aluminium
        /// </summary>
        Aluminium = 10,

        /// <summary>
        /// Defines the EnameledSteel
        /// </summary>
        EnameledSteel = 11,

        /// <summary>
        /// Defines the Ceramic
        /// </summary>
        Ceramic = 12
    }
}
