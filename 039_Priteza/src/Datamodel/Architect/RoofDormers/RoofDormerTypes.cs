/*
 * Roof dormer kinds numbered from zero in declaration order, ending with RoofDormerUnknown and
 * Other.
 */
namespace Priteza.Datamodel.Architect.RoofDormers
{
    public enum RoofDormerTypes
    {
        Rectangular,

        Triangular,

        Span,

        Hipped,

        Gable,

        TopRounded,

        RoofDelimiter,

        Constructive,

        SelectAperture,

        RoofDormerUnknown,

        Other
    }
}
