using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Enabled when the current output model view holds at least one hidden elevation mark.
    /// </summary>
    public class HiddenElevationMarkCommand : DraftElementCommandBase
    {
        public override bool IsEnabled
        {
            get
            {
                // Each guard below returns false early; without a document, work mode or
                // associated mode there is nothing to scan.
                if ((object)Get.Document == null)
                    return false;
                if (Get.UIManager.WorkMode == WorkModes.Empty)
                    return false;
                AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();
                if (associatedMode == null)
                    return false;
                // Only output work mode in model view qualifies; elevation and other views never
                // enable it.
                if (((AssociatedMode)associatedMode).WorkModeCategory != (int)WorkModes.Output)
                    return false;
                if (((AssociatedMode)associatedMode).ViewMode != (int)ViewModes.ModelView)
                    return false;
                // Scans all draft elements of the document, matching only those in the same
                // associated mode.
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
    }
}
