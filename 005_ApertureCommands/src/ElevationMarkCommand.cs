using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Команда для отметки уровня. Поддерживает только редактор чертежа.
    /// </summary>
    public class ElevationMarkCommand : DraftElementCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                DraftElement draftElem = Get.CurDraftElement;
                // Only a visible element that is an elevation mark enables the command.
                if (draftElem == null || !draftElem.Visible)
                {
                    return false;
                }
                ElevationMark mark = draftElem as ElevationMark;
                if (mark == null)
                {
                    return false;
                }
                return true;
            }
        }

        public override bool IsAvailable
        {
            get
            {
                // Availability and enabled state are always the same for this command.
                return IsEnabled;
            }
        }

        #endregion Properties

        /// <summary>
        /// Hides the selected elevation marks, or the current one when none is selected, with
        /// undo.
        /// </summary>
        protected override void OnInitialize()
        {
            Priteza.Datamodel.Document.Document document = Get.Document;
            List<ElevationMark> marks = document.DraftElements.Selected.OfType<ElevationMark>().ToList();
            if (marks.Count == 0 && Get.CurDraftElement is ElevationMark current)
            {
                marks.Add(current);
            }
            new SetElevationMarksVisibilityCommand(CommandsStrings.HIDE_ELEVATION_MARKS, marks, marks, document.CurrentDraftElement, false).Invoke(true);
        }
    }
}
