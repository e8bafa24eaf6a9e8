/*
 * Makes the previous mural in the room's list current and returns an undo entry that restores the
 * former mural and face, followed by a placement command.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    public class PreviousMuralCommand : MuralCommandBase2
    {
        public PreviousMuralCommand(string description) : base(description)
        {
            Considerable = false;
        }

        protected override Command DoCommand()
        {
            if (EffectiveRoom == null || EffectiveRoom.CurrentMural == null)
            {
                return DoNothing;
            }

            // Captured before the switch so that SetCurrentMuralAndFaceCommand can restore them on
            // undo.
            Mural lastMural = EffectiveRoom.CurrentMural;
            ConstructionFace lastFace = EffectiveRoom.CurrentFace;

            Mural prevMural;

            prevMural = EffectiveRoom.Murals.Prev(EffectiveRoom.CurrentMural) as Mural;
            SetCurrentMural(prevMural);

            // The face that holds the new mural becomes the current face.
            EffectiveRoom.SetParentFaceAsCurrent(prevMural);

            UndoCumulativeCommand cummulativeCmd = new UndoCumulativeCommand(this);

            // The restore entry is inserted before the placement command.
            cummulativeCmd.Insert(new SetCurrentMuralAndFaceCommand(this, lastMural, lastFace));
            cummulativeCmd.Insert(CreatePlacementCommand());

            return cummulativeCmd;

        }
    }
}
