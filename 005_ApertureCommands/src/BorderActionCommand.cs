/*
 * Deletes the current border through RegionCommands. It is offered only when the current region is
 * a border and the active tool mode lacks the Ctrl-driven border-region link editing flag.
 */
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    public class BorderActionCommand : RegionCommandBase4
    {
        protected override void OnInitialize()
        {
            RegionCommands.DeleteBorder();
        }


        public override bool IsAvailable
        {
            get
            {
                bool flag = (Get.UIManager.GetActiveToolMode() & ToolModes.EditBorderRegionLinkViaCtrl) == ToolModes.EditBorderRegionLinkViaCtrl;
                return Get.CurRegion is IBorder && !flag;
            }
        }
    }
}
