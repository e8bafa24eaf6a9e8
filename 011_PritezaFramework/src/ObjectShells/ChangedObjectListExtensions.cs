using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
    /// <summary>
    /// Lets the shells queue a dependent object with the aspect it must be updated in; the change
    /// takes the update priority of the dependent object's own shell.
    /// </summary>
    internal static class ChangedObjectListExtensions
    {
        public static void Add(this ChangedObjectList list, object obj, ChangeAspect aspect)
        {
            list.Add(new ChangedObject(null, obj, aspect, ObjectShellFactory.GetShell(obj).GetUpdatePriority()));
        }
    }
}
