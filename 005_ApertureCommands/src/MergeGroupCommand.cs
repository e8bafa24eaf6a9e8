using System.Linq;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;

namespace ApertureCommands
{
    /// <summary>
    /// This class defines the command that moves all objects of a group into another group and removes the emptied group.
    /// </summary>
    internal class MergeGroupCommand : UndoCommand
    {
        private readonly GroupObject _targetGroup;
        private readonly GroupObject _sourceGroup;

        /// <summary>
        /// Creates a new instance of the command.
        /// </summary>
        /// <param name="cmd">The cumulative command the command belongs to.</param>
        /// <param name="sourceGroup">The group whose objects are moved.</param>
        /// <param name="targetGroup">The group that receives the objects.</param>
        public MergeGroupCommand(Command cmd, GroupObject sourceGroup, GroupObject targetGroup)
            : base(cmd)
        {
            _targetGroup = targetGroup;
            _sourceGroup = sourceGroup;
        }

        /// <summary>
        /// Performs the command.
        /// </summary>
        protected override Command DoCommand()
        {
            var room = Get.CurRoom;

            // The child list is copied first, because SetParent changes the source group's
            // Children while the loop runs.
            foreach (var child in _sourceGroup.Children.Cast<RoomElement>().ToList())
            {
                child.SetParent(_targetGroup);
            }

            // The source group is removed only after every child is moved, so the group is empty
            // when it leaves the room.
            room.GroupObjects.Remove(_sourceGroup);

            ChangeManager.Invalidate(_sourceGroup, ChangeAspect.Removed);
            ChangeManager.Invalidate(_targetGroup, ChangeAspect.Added);
            return base.DoCommand();
        }
    }
}
