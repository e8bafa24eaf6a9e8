/*
 * Unhides the elevation marks that are hidden in the current associated mode. IsEnabled, which
 * IsAvailable mirrors, requires an open document, a non-empty work mode, and an associated mode in
 * output category with model view. It then scans for at least one hidden mark of that mode.
 * OnInitialize repeats the scan to collect all such marks and hands them to a single visibility
 * command.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class HiddenElevationMarkCommand : DraftElementCommandBase
    {
        public override bool IsEnabled
        {
            get
            {
                // The cast to object makes this a plain reference check, so any overloaded
                // equality on the document type is not used.
                if ((object)Get.Document == null)
                    return false;
                if (Get.UIManager.WorkMode == WorkModes.Empty)
                    return false;
                AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();
                if (associatedMode == null)
                    return false;
                // The work mode category and the view mode are stored as ints, so the enum values
                // are cast before comparing.
                if (((AssociatedMode)associatedMode).WorkModeCategory != (int)WorkModes.Output)
                    return false;
                if (((AssociatedMode)associatedMode).ViewMode != (int)ViewModes.ModelView)
                    return false;
                foreach (DraftElement draftElement in Get.Document.DraftElements)
                {
                    if (((DraftElement)draftElement).AssociatedMode.Equals(associatedMode) && draftElement is ElevationMark && !((DraftElement)draftElement).Visible)
                        return true;
                }
                return false;
            }
        }

        public override bool IsAvailable
        {
            get
            {
                return IsEnabled;
            }
        }

        /// <summary>
        /// Shows again every hidden elevation mark of the current drawing mode, with undo; they
        /// become the selection.
        /// </summary>
        protected override void OnInitialize()
        {
            Priteza.Datamodel.Document.Document document = Get.Document;
            AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();
            List<ElevationMark> marks = new List<ElevationMark>();
            // Uses the same three conditions as IsEnabled, in a different order, so every mark
            // that made the command enabled is collected here.
            foreach (DraftElement draftElement in document.DraftElements)
            {
                if (draftElement is ElevationMark mark && !mark.Visible && mark.AssociatedMode.Equals(associatedMode))
                {
                    marks.Add(mark);
                }
            }
            new SetElevationMarksVisibilityCommand(CommandsStrings.UNHIDE_ALL_ELEVATION_MARKS, marks, marks, document.CurrentDraftElement, true).Invoke(true);
        }
    }
}
