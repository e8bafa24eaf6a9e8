/*
 * Removes every aperture on the current level except standard openings, and gathers the removals
 * into one cumulative undo.
 */
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;

namespace ApertureCommands
{
	public sealed class DeleteAllAperturesCommand : ApertureCommand
	{
		public DeleteAllAperturesCommand()
			: base(DralaVan.CommandsStrings.DELETE_ALL_APERTURES) { }

		protected override Command DoCommand()
		{
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
			Level level = ApertureCommand.CurrentLevel;
			// Walking from the end keeps the indices still to be visited valid if a removal
			// shrinks the list.
			for (int num = level.Apertures.Count - 1; num >= 0; num--)
			{
				Aperture aperture = level.Apertures[num];
				if (aperture.Type != ApertureTypes.STANDARD_OPENING)
				{
					undoCumulativeCommand.Insert(new RemoveApertureCommand(aperture).InvokeWithUndo(true));
				}
			}
			return undoCumulativeCommand;
		}
	}
}
