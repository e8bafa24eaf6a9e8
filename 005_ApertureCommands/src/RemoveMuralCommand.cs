/*
 * Removes either the mural given to the constructor or, when none was given, the room's current
 * mural, by delegating to CreateRemoveMuralCommand.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    public class RemoveMuralCommand : MuralCommandBase2
    {
        private readonly Mural muralToRemove;
        public RemoveMuralCommand() : base(CommandsStrings.REMOVE_MURAL)
        {
        }

        public RemoveMuralCommand(Mural muralToRemove) : this()
        {
            this.muralToRemove = muralToRemove;
        }

        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
            {
                return DoNothing;
            }

            Mural murall = muralToRemove;
            // ignoreDuplicates is true only when the current mural is used in place of a given
            // one.
            bool ignoreDuplicates = false;
            if (murall == null)
            {
                murall = EffectiveRoom.CurrentMural;
                ignoreDuplicates = true;
            }

            return CreateRemoveMuralCommand(murall, ignoreDuplicates);
        }
    }
}
