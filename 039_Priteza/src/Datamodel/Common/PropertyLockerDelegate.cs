/*
 * Parameterless callback with no result, named for property locking.
 */
namespace Priteza.Datamodel.Common
{
    public delegate void PropertyLockerDelegate();
}
