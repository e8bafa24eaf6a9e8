/*
 * Switches the editing mode of the tool manager that belongs to the standard toolbar's work view.
 */
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    public class SwitchEditingModeCommand : RegionCommandBase2
    {
        public override bool IsEnabled
        {
            get;
        }

        public override bool IsAvailable
        {
            get
            {
                // The checks are ordered. No view gives false. An active AddWindow tool mode, or a
                // current region inside a WallTileBoardRegion, gives true even without the base
                // check. Otherwise a current region is needed, and it must not be a border.
                if (View == null)
                {
                    return false;
                }

                if (Priteza.Framework.Get.UIManager.GetActiveToolMode().HasFlag(ToolModes.AddWindow))
                {
                    return true;
                }

                if (Priteza.Framework.Get.CurRegion?.GetParentOfType<Priteza.Datamodel.Regions.WallTileBoardRegion>() !=
                    null)
                {
                    return true;
                }

                if (!base.IsAvailable)
                {
                    return false;
                }

                return !(RegionCommands.GetCurrentRegion() is Priteza.Datamodel.Regions.Borders.IBorder);
            }
        }

        protected override void OnInitialize()
        {
            Priteza.Framework.Get.UIManager.StandardToolBar.WorkView.ToolManager.SwitchEditingMode();
        }
    }
}
