/*
 * Removes every group in the current room through one RemoveGroupCommand per group and gathers
 * their undo commands in a single cumulative command. Nothing happens when there is no current
 * room.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Removes every group of the room.
    /// </summary>
    internal class ProcessAllGroupObjectsCommand : GroupCommandBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="descriptionText">Description of the action</param>
        public ProcessAllGroupObjectsCommand(string descriptionText)
            : base(descriptionText)
        {
        }

        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
            {
                return Command.DoNothing;
            }
            var cumulative = new UndoCumulativeCommand(this);
            // The loop runs over a copy because each removal changes the room's group collection.
            foreach (GroupObject group in new List<GroupObject>(EffectiveRoom.GroupObjects))
            {
                cumulative.Insert(new RemoveGroupCommand(group).InvokeWithUndo(true));
            }
            return cumulative;
        }
    }
}
