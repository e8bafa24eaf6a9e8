/*
 * Declares an internal static class ApertureBuilderFactory that has no members.
 */
namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    internal static class ApertureBuilderFactory
    {
    }
}
