/*
 * Takes a mural out of the current room and clears its connector, plus its immurement parent if it
 * is a sanitary mural. Then it repairs selection: the previous mural becomes current, and face
 * selection falls back to the wall face where needed.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Command that removes a mural from the current room.
	/// </summary>
	internal class MuralRemoveCommand : UndoCommand
	{
		private readonly Mural previousMural;
		private readonly Mural mural;

		public MuralRemoveCommand(Command parent, Mural mural, Mural previousMural) : base(parent)
		{
			this.previousMural = previousMural;
			this.mural = mural;
		}

		protected override Command DoCommand()
		{
			Room room = Get.CurRoom;
			// Captured before the mural is removed, so the later step knows whether the mural face
			// was the selected face.
			bool muralFaceSelected = room.CurrentMuralFace == room.CurrentFace;
			room.Murals.Remove(mural);
			mural.Connector = null;
			var sanitaryMural = mural as SanitaryMural;
			if (sanitaryMural != null)
			{
				sanitaryMural.SanitaryImmurementParent = null;
			}
			ChangeManager.Invalidate(mural, ChangeAspect.ParentChild);

			if (previousMural != null)
			{
				room.CurrentMural = previousMural;
			}

			if (muralFaceSelected)
			{
				room.CurrentFace = Get.CurWallFace;
			}

			if (room.CurrentMuralFace != null && room.CurrentMuralFace.Construction == mural)
			{
				Get.CurrentMuralFace = null;
			}

			return base.DoCommand();
		}
	}
}
