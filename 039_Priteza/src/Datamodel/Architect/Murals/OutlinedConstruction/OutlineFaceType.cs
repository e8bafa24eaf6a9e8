/*
 * Face segment kinds for outlines: Line, Quad, Cubic and Arc, zero to three.
 */
namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
    public enum OutlineFaceType
    {
        Line,
        Quad,
        Cubic,
        Arc
    }
}
