using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Команда для выбранного элемента чертежа.
    /// </summary>
    public class DraftElementEditCommand : DraftElementCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                return Get.CurDraftElement != null;
            }
        }

        #endregion Properties

        #region Protected methods

        protected override void OnInitialize()
        {
            // Raises the current draft element above the others. IsAvailable ensures it is not
            // null.
            DraftElementCommander.BringToFront(Get.CurDraftElement);
        }

        #endregion Protected methods
    }
}
