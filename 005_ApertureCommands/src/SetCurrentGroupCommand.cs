using DralaVan;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Makes the specified group the current group of the room.
    /// </summary>
    internal class SetCurrentGroupCommand : GroupCommandBase
    {
        private readonly GroupObject group;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="group">The Group object</param>
        public SetCurrentGroupCommand(GroupObject group)
            : base(CommandsStrings.GROUPIN_GOBJECTS)
        {
            this.group = group;
        }

        /// <summary>
        /// Only a selection change is made; returning DoNothing leaves nothing on the undo stack.
        /// </summary>
        protected override Command DoCommand()
        {
            ApplyGroupSettings(group);
            EffectiveRoom.CurrentGroupObject = group;
            ChangeManager.Invalidate(group, ChangeAspect.Selection);
            // Forces an immediate refresh so the new current group shows at once.
            ChangeManager.PerformUpdate();
            return Command.DoNothing;
        }
    }
}
