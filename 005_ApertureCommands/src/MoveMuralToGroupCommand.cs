/*
 * Moves a mural into a group object and recomputes the locations of the new group and of the group
 * it left. The old group is dropped from the room once it has no children, and the affected
 * objects are invalidated.
 */
using DralaVan;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class MoveMuralToGroupCommand : MuralCommandBase2
    {
        private readonly Mural mural;

        private readonly GroupObject newGroup;

        internal MoveMuralToGroupCommand(Mural mural, GroupObject newGroup) : base(CommandsStrings.MOVE_MURAL_TO_GROUP)
        {
            this.mural = mural;
            this.newGroup = newGroup;
        }

        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
            {
                return Command.DoNothing;
            }
            // The undo command is built before SetParent, so it sees the mural still under its old
            // parent.
            var result = new MuralParentCommand(this, mural, newGroup);
            GroupObject oldGroupObject = mural.Parent as GroupObject;
            mural.SetParent(newGroup);
            newGroup.SetupLocation(true);
            if (oldGroupObject != null)
            {
                oldGroupObject.SetupLocation(true);
                ChangeManager.Invalidate(oldGroupObject, ChangeAspect.Geometry);
                // The old group is looked up by reference among the room's groups, so it must be
                // there; once it has no children it is removed.
                if (EffectiveRoom.GroupObjects.Find((GroupObject a) => a == oldGroupObject).Children.Count == 0)
                {
                    EffectiveRoom.GroupObjects.Remove(oldGroupObject);
                }
            }
            ChangeManager.Invalidate(mural, ChangeAspect.Connection);
            ChangeManager.Invalidate(newGroup, ChangeAspect.Geometry);
            return result;
        }
    }
}
