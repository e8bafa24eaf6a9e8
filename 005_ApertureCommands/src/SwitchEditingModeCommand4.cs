/*
 * Toggles the editing mode of the work view's tool manager for a border. The command is enabled
 * whenever a view exists and is shown only when the current region is a border.
 */
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class SwitchEditingModeCommand4 : RegionCommandBase4
    {
        protected override void OnInitialize()
        {
            ((Priteza.Framework.UI.View)Get.UIManager.StandardToolBar.WorkView).ToolManager.SwitchEditingMode();
        }

        public override bool IsEnabled
        {
            get
            {
                return View != null;
            }
        }

        public override bool IsAvailable
        {
            get
            {
                return View != null && Get.CurRegion is IBorder;
            }
        }
    }
}
