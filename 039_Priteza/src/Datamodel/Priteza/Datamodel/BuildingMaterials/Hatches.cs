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

        PregradaCihlena,
        // Brick, Concrete, ReinforcedConcrete, Gypsum, Euro, GroundConcrete and Wood are the label
        // hatch dialog's names for the seven patterns above (its previews show the same materials:
        // Sandstone.png for Euro, ConcreteCellular.png for GroundConcrete).
        Blank = 12,
        Brick = LineSolid,
        Brikwork_nary = 14,
        Concrete = LineDashed,
        Dashed = 16,
        Derevo_pereyinoe = 17,
        Derevo_podolny_e = 18,
        Derevo_wtoloe = 19,
        Double_Stu_daWall = 20,
        DoubleStud = 21,
        Euro = Sandstone,
        GroundConcrete = ConcreteCellular,
        Grynt = 24,
        Gypsum = GypsumHatch,
        Hatch1 = 26,
        Hatch2 = 27,
        Hatch3 = 28,
        Hatch4 = 29,
        Hatch5 = 30,
        Hatch6 = 31,
        Hatch7 = 32,
        IzolyOtsal_naa = 33,
        NoHatch = 34,
        NoneHatch = 35,
        NotDefined = 36,
        Otsytstvyet = 37,
        Pys_toe_no = 38,
        ReinforcedConcrete = LineDashedSolid,
        Sing_le_Stu_daWall = 40,
        SingleStud = 41,
        Solid = 42,
        Unspecified = 43,
        ViewFromAbove = 44,
        Wood = WoodSkeleton,
        XRayView = 46,
    }
}
