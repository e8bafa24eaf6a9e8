/*
 * Applies pending changes and invalidates the selection aspects of the current room's floor,
 * returning itself. Execute calls DoCommand directly.
 */
using Priteza.Framework.Command;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal sealed class RefreshRoomCommand : Command
    {
        public RefreshRoomCommand(string name)
            : base(name)
        {
        }

        protected override Command DoCommand()
        {
            ChangeManager.PerformUpdate();
            ChangeManager.Invalidate(Get.CurRoom.Floor, ChangeAspect.Select | ChangeAspect.Selectable);
            return this;
        }

        internal Command Execute()
        {
            return DoCommand();
        }
    }
}
