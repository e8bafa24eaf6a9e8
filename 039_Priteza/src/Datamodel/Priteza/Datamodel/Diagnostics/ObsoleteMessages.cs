/*
 * Shared message text, a compile-time constant usable in attribute arguments.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Diagnostics
{
    public static class ObsoleteMessages
    {
        public const string RefactorNeeded = "REFACTOR needed. ";
    }
}
