/*
 * Corner shapes for outlined construction: Flat, Round or Triangle, from zero.
 */
namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
    public enum OutlineCornerType
    {
        Flat,

        Round,

        Triangle
    }
}
