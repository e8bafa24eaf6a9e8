/*
 * Toggles the editing mode of the standard toolbar's work view, and is offered only while a roof
 * dormer is current.
 */
using Priteza.Framework;

namespace ApertureCommands
{
    public class SwitchEditingModeCommand2 : DormerCommandBase
    {
        /// <inheritdoc />
        public override bool IsAvailable => Get.CurRoofDormer != null;

        /// <inheritdoc />
        protected override void OnInitialize()
        {
            Get.UIManager.StandardToolBar.WorkView.ToolManager.SwitchEditingMode();
        }
    }
}
