/*
 * Lets the user remove automatically created drawing elements and keep only those the user made.
 * IsEnabled rejects a missing output element or an elevation mark. IsAvailable builds on IsEnabled
 * and also needs at least one visible auto-created element. The work itself is handed to
 * RemoveAllExceptCreatedByUserCommand.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.DraftElements;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "EditAutoDimensions". Поддерживает только редактор чертежа.
    /// </summary>
    public class AutoCreatedElementCommand : DraftElementCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // The current output element decides enablement. Elevation marks are excluded here
                // even though they are output elements.
                IOutputableElement element = Get.CurOutputElement;
                if (element == null || element is Priteza.Datamodel.DraftElements.ElevationMarks.ElevationMark)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                // A disabled command is never available, so the list scan below runs only for a
                // usable element.
                if (IsEnabled == false)
                {
                    return false;
                }
                // Stops at the first auto-created element found; an empty list or one with only
                // user-made elements gives false.
                List<Priteza.Datamodel.DraftElements.DraftElement> draftElements = DraftElementManager.GetVisibleDraftElements(true);
                foreach (Priteza.Datamodel.DraftElements.DraftElement draftElement in draftElements)
                {
                    if (draftElement.AutoCreated)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #endregion Properties

        #region Protected methods

        protected override void OnInitialize()
        {
            // Invoke(true) is passed on as the other command's own flag; this command keeps no
            // state of its own.
            new RemoveAllExceptCreatedByUserCommand().Invoke(true);
        }

        #endregion Protected methods
    }
}
