/*
 * Mural front-edge profiles, numbered implicitly from None = 0 to Full = 14, so inserting a member
 * renumbers every later one.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Murals
{
    /// <summary>
    /// Defines the <see cref="FrontShapeTypes" />
    /// </summary>
    public enum FrontShapeTypes
    {
        None,
        MiterJoint,
        FlatPolished,
        SingleBullnose,
        TopChamfer,
        BottomBevel_1_2,
        BottomBevel_1_3,
        BottomBevel_1_4,
        BottomBevel_1_5,
        DoubleBullnose,
        TripleBullnose,
        QuarterBullnose,
        HalfBullnose,
        ThreeQuountersBullnose,
        Full
    }
}
