/*
 * Adds an elevation page for an OutputElevationData object, which the constructor enforces. On
 * first creation, with no marks given, a new elevation mark is created, a rectangle selection runs
 * with undo, and the new mark is selected. When the page is recreated from a delete, the saved
 * marks are added back instead. The settings are then stored and the object announced.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	class CreateElevationPageCommand : PageCommandBase
	{
		readonly AssociatedMode associatedMode;
		readonly PlanPageNodeSettings settings;
		readonly List<SegmentElevationMark> elevationMarks;

		public CreateElevationPageCommand(AssociatedMode associatedMode, PlanPageNodeSettings settings)
		{
			if(!(associatedMode.Object is OutputElevationData))
				throw new ArgumentException();

			Description = CommandsStrings.CREATE_ELEVATION_PAGE;
			this.associatedMode = associatedMode;
			this.settings = settings;
			this.elevationMarks = null;
		}

		public CreateElevationPageCommand(AssociatedMode associatedMode, PlanPageNodeSettings settings, List<SegmentElevationMark> elevationMarks)
			: this(associatedMode, settings)
		{
			this.elevationMarks = elevationMarks;
		}

		protected override Command DoCommand()
		{
			//create page
			var elevationData = (OutputElevationData)associatedMode.Object;
			Enumerator.RegisterNewInstance(elevationData, Get.Document);

			// Collects the inverse steps in order: the selection undo, the page deletion, then the
			// mark selection undo.
			UndoCumulativeCommand commandStorage = new UndoCumulativeCommand(this);
			DraftElement markToSelect = null;
			if(elevationMarks == null)
			{
				DraftElementManager.CreateElevationMark(elevationData, associatedMode.WorkModeCategory);
				commandStorage.Insert(new RectangleSelectionCommand().InvokeWithUndo(true));
				// Relies on the newly created mark being the last entry in the document's draft
				// elements.
				markToSelect = Get.Document.DraftElements[Get.Document.DraftElements.Count - 1];
			}
			else
				Get.Document.DraftElements.AddRange(elevationMarks);

			Get.Document.PlanPageNodeSettings.Add(associatedMode, settings);
			ChangeManager.Invalidate(associatedMode.Object, ChangeAspect.ObjectAdded);

			commandStorage.Insert(new DeleteElevationPageCommand(associatedMode, settings));
			if(markToSelect != null)
				commandStorage.Insert(new SelectionCommandBase(markToSelect).InvokeWithUndo(true));

			//create inverse command
			return commandStorage;
		}
	}
}
