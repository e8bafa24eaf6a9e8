using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Команда работы с контейнером точечных источников света.
    /// </summary>
    public partial class LightContainerCommand : LightCommandBase3
    {
        public override bool IsAvailable
        {
            get { return EditLightContainerCommand.IsWholeContainerSelected(); }
        }

        public override bool IsEnabled
        {
            get { return Get.CurLight?.Container != null; }
        }

        protected override void OnInitialize()
        {
            // Available only while the current light's whole container is selected.
            this.ApplyToContainer();
        }
    }
}
