/*
 * Undo entry for an edit to a standard aperture. It requires both apertures to be non-null, calls
 * CopyParameters on the original with the changed one as the argument, and invalidates the changed
 * aperture's model aspect. For doors, the static Doorleaf.CopyWindows flag is turned off for the
 * copy and set back to true afterwards.
 */
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	internal sealed class StandardApertureUndoCommand : UndoCommand
	{
		private StandardAperture OriginalAperture { get; set; }

		private StandardAperture ChangedAperture { get; set; }

		public StandardApertureUndoCommand(Command command, StandardAperture aperture, StandardAperture changedAperture)
			: base(command)
		{
			if (aperture == null)
			{
				throw new global::System.ArgumentNullException("originalAperture");
			}
			if (changedAperture == null)
			{
				throw new global::System.ArgumentNullException("changedAperture");
			}
			this.OriginalAperture = aperture;
			this.ChangedAperture = changedAperture;
		}

		protected override void DoUndo()
		{
			bool flag = this.OriginalAperture is DoorAperture;
			if (flag)
			{
				Doorleaf.CopyWindows = false;
			}
			this.OriginalAperture.CopyParameters(this.ChangedAperture);
			if (flag)
			{
				Doorleaf.CopyWindows = true;
			}
			ChangeManager.Invalidate(this.ChangedAperture, ChangeAspect.MODEL);
		}
	}
}
