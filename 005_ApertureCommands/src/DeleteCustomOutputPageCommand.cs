/*
 * Removes a custom output page. It drops the page's plan page settings and, for each supplied
 * draft element, removes every document draft element with an equal associated mode. It then
 * announces the removal and returns a CreateCustomOutputPageCommand with the same arguments.
 */
using DralaVan;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	class DeleteCustomOutputPageCommand : PageCommandBase
	{
		AssociatedMode associatedMode;
		PlanPageNodeSettings settings;
		DraftElementCollection draftElements;

		public DeleteCustomOutputPageCommand(AssociatedMode associatedMode, PlanPageNodeSettings settings)
		{
			Description = CommandsStrings.DELETE_CUSTOM_OUTPUT_PAGE;
			this.associatedMode = associatedMode;
			this.settings = settings;
		}

		public DeleteCustomOutputPageCommand(AssociatedMode associatedMode, PlanPageNodeSettings settings, DraftElementCollection draftElements)
			: this(associatedMode, settings)
		{
			this.draftElements = draftElements;
		}

		protected override Command DoCommand()
		{
			Get.Document.PlanPageNodeSettings.Remove(associatedMode);
			if(draftElements != null)
			{
				foreach(var element in draftElements)
				{
					// Walks backwards so that RemoveAt does not shift indexes still to be visited;
					// all matches are removed, not just the first.
					for(int i = Get.Document.DraftElements.Count - 1; i >= 0; i--)
					{
						if(Get.Document.DraftElements[i].AssociatedMode.Equals(element.AssociatedMode))
							Get.Document.DraftElements.RemoveAt(i);
					}
				}
			}

			ChangeManager.Invalidate(associatedMode.Object, ChangeAspect.ObjectRemoved);

			return new CreateCustomOutputPageCommand(associatedMode, settings, draftElements);
		}
	}
}
