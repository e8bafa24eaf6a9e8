using System;

namespace Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials
{
    /// <summary>
    /// Defines the <see cref="Hatches" />
    /// </summary>
    [Serializable]
    public enum Hatches
    {
        /// <summary>
        /// Defines the Undefined
        /// </summary>
        Undefined,

        /// <summary>
        /// Defines the LineSolid
        /// </summary>
        LineSolid,

        /// <summary>
        /// Defines the LineDashed
        /// </summary>
        LineDashed,

        /// <summary>
        /// Serializable enum; members are stored by position, so new members go at the end and none
        /// may be reordered.
        /// </summary>
        LineDashedSolid,

        GypsumHatch,

        Sandstone,

        ConcreteCellular,

        WoodSkeleton,

        /// <summary>
        /// None sits after the hatch types, so it is not the default value; Undefined is.
        /// </summary>
        None,

        SingleStudWall,

        DoubleLayeredWall,
    }
}
