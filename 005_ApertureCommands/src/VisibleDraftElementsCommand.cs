using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Команда удаления всех элементов чертежа. Поддерживает только редактор чертежа.
    /// </summary>
    public class VisibleDraftElementsCommand : DraftElementCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // Enabled state depends on the current element's visibility. Availability needs at
                // least one visible draft element.
                return OutputPageCommands.IsCurrentElementVisible();
            }
        }

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                if (Get.UIManager.WorkMode == WorkModes.none)
                {
                    return false;
                }
                return DraftElementManager.GetVisibleDraftElements(true).Count > 0;
            }
        }

        #endregion Properties

        #region Protected methods

        protected override void OnInitialize()
        {
            // The removal runs as a command object invoked with true.
            new RemoveAllDraftElementsCommand().Invoke(true);
        }

        #endregion Protected methods
    }
}
