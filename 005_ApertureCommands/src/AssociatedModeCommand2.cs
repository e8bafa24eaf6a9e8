using Priteza.Framework.DraftElements;

namespace ApertureCommands
{
    /// <summary>
    /// Команда сброса размеров для текущего режима чертежа. Поддерживает только редактор чертежа.
    /// </summary>
    public class AssociatedModeCommand2 : DraftElementCommandBase
    {
        public AssociatedModeCommand2(bool resetAll)
        {
            ResetAll = resetAll;
        }

        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// true: the dimensions of all drawing modes are reset, false: only those of the current one.
        /// </summary>
        private bool ResetAll { get; set; }

        #endregion Properties

        #region Protected methods

        protected override void OnInitialize()
        {
            // Resets only the dimensions of the current associated drawing mode.
            new ResetDimensionsCommand(DraftElementManager.GetAssociatedMode(), ResetAll).Invoke(true);
        }

        #endregion Protected methods
    }
}
