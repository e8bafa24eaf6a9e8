/*
 * Feet and Meters are numbered from 1, so default zero names neither.
 */
namespace Priteza.Datamodel.Architect.Lights
{
    public enum Units
    {
        Feet = 1,
        Meters = 2
    }
}
