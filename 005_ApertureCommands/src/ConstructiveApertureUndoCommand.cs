/*
 * Undo entry for an edit to a constructive aperture. It holds two apertures, both of which must be
 * non-null. On undo it calls CopyParameters on the original with the changed one as the argument,
 * then invalidates the changed aperture's model aspect.
 */
using System;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	internal sealed class ConstructiveApertureUndoCommand : UndoCommand
	{
		private ConstructiveAperture OriginalAperture { get; set; }

		private ConstructiveAperture ChangedAperture { get; set; }

		public ConstructiveApertureUndoCommand(Command command, ConstructiveAperture aperture, ConstructiveAperture changedAperture)
			: base(command)
		{
			if (aperture == null)
			{
				throw new ArgumentNullException("originalAperture");
			}
			if (changedAperture == null)
			{
				throw new ArgumentNullException("changedAperture");
			}
			this.OriginalAperture = aperture;
			this.ChangedAperture = changedAperture;
		}

		protected override void DoUndo()
		{
			this.OriginalAperture.CopyParameters(this.ChangedAperture);
			ChangeManager.Invalidate(this.ChangedAperture, ChangeAspect.MODEL);
		}
	}
}
