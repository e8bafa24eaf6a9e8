/*
 * Removes every mural in the effective room as one undoable action: each pass takes the mural at
 * index 0 and removes it alone, or removes its whole group if it has one, and each removal's undo
 * is inserted into a single cumulative command that is returned.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    public sealed class DeleteAllMuralsCommand : MuralCommandBase2
    {
        public DeleteAllMuralsCommand()
            : base(CommandsStrings.DELETE_ALL)
        {
        }

        protected override Command DoCommand()
        {
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            Room room = EffectiveRoom;
            int i = 0;
            // The count is read once before the loop; the empty check below ends the loop early
            // when the list shrinks by more than one per pass.
            for (int count = room.Murals.Count; i < count; i++)
            {
                if (EffectiveRoom.Murals.Count == 0)
                {
                    return undoCumulativeCommand;
                }
                Mural mural = room.Murals[0];
                if (mural == null)
                {
                    return undoCumulativeCommand;
                }
                if (mural != null && mural.Group == null)
                {
                    undoCumulativeCommand.Insert(new RemoveMuralCommand(mural).InvokeWithUndo(withAnnulation: true));
                }
                else
                {
                    undoCumulativeCommand.Insert(new RemoveGroupCommand(mural.Group).InvokeWithUndo(withAnnulation: true));
                }
            }
            return undoCumulativeCommand;
        }
    }
}
