/*
 * Photometry types numbered from 1, so default zero names no member.
 */
namespace Priteza.Datamodel.Architect.Lights
{
    public enum PhotometryType
    {
        C = 1,
        B = 2,
        A = 3
    }
}
