/*
 * Removes an elevation page. It looks up the marks for the work mode category and elevation data,
 * removes them from the draft elements, drops the page settings and announces the removal. The
 * removed marks go into the returned CreateElevationPageCommand, which adds them back instead of
 * creating a new mark.
 */
using DralaVan;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	class DeleteElevationPageCommand : PageCommandBase
	{
		readonly AssociatedMode associatedMode;
		readonly PlanPageNodeSettings settings;

		public DeleteElevationPageCommand(AssociatedMode associatedMode, PlanPageNodeSettings settings)
		{
			Description = CommandsStrings.DELETE_PAGE;
			this.associatedMode = associatedMode;
			this.settings = settings;
		}

		protected override Command DoCommand()
		{
			var elevationMarks = DraftElementManager.GetElevationMarks(associatedMode.WorkModeCategory, (OutputElevationData)associatedMode.Object);
			foreach(var elevationMark in elevationMarks)
				Get.Document.DraftElements.Remove(elevationMark);

			Get.Document.PlanPageNodeSettings.Remove(associatedMode);
			ChangeManager.Invalidate(associatedMode.Object, ChangeAspect.ObjectRemoved);

			return new CreateElevationPageCommand(associatedMode, settings, elevationMarks);
		}
	}
}
