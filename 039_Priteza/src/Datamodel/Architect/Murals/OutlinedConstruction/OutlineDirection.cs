/*
 * Outline direction choices Left, Right and Center, numbered zero to two.
 */
namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
    public enum OutlineDirection
    {
        Left,
        Right,
        Center
    }
}
