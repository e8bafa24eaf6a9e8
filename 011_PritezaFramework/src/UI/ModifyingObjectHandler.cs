/*
 * Parameterless void delegate signature named for modifying an object.
 */
namespace Priteza.Framework.UI
{
    public delegate void ModifyingObjectHandler();
}
