/*
 * Adds a custom output page. It registers the page object, stores its plan page settings under the
 * associated mode, appends any supplied draft elements and announces the added object. The inverse
 * is a DeleteCustomOutputPageCommand with the same mode, settings and draft elements, so the two
 * commands undo each other. The associated mode's object must be a CustomOutputPage for the cast
 * to succeed.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	class CreateCustomOutputPageCommand : PageCommandBase
	{
		/// <summary>
		/// Draft elements stay null when the two-argument constructor is used, and then none are
		/// added.
		/// </summary>
		AssociatedMode associatedMode;
		PlanPageNodeSettings settings;
		DraftElementCollection draftElements;

		public CreateCustomOutputPageCommand(AssociatedMode associatedMode, PlanPageNodeSettings settings)
		{
			Description = CommandsStrings.CREATE_CUSTOM_OUTPUT_PAGE;
			this.associatedMode = associatedMode;
			this.settings = settings;
		}

		public CreateCustomOutputPageCommand(AssociatedMode associatedMode, PlanPageNodeSettings settings, DraftElementCollection draftElements)
			: this(associatedMode, settings)
		{
			this.draftElements = draftElements;
		}

		protected override Command DoCommand()
		{
			//create page
			Enumerator.RegisterNewInstance((CustomOutputPage)associatedMode.Object);
			Get.Document.PlanPageNodeSettings.Add(associatedMode, settings);
			if(draftElements != null)
				Get.Document.DraftElements.AddRange(draftElements);
			ChangeManager.Invalidate(associatedMode.Object, ChangeAspect.ObjectAdded);

			//create inverse command
			return new DeleteCustomOutputPageCommand(associatedMode, settings, draftElements);
		}
	}
}
