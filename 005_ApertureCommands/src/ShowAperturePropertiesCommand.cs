/*
 * Shows the current aperture in the shared aperture properties viewer. Any exception is reported
 * through ErrorManager instead of escaping the command.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Forms;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
  public class ShowAperturePropertiesCommand : ApertureCommandBase
  {
    protected override void OnInitialize()
    {
      try
      {
        CommonForms.Instance.AperturePropertiesViewer.ShowProperties(Get.CurAperture);
      }
      catch (System.Exception ex)
      {
        ErrorManager.Report("DralaVan::Actions::ApertureActions::Invoke()", "Error showing Aperture properties", ex);
      }
    }

    public override bool IsAvailable
    {
      get
      {
        // The command is hidden while Ctrl-driven border-region link editing is active, when no
        // aperture is current, for hollows and holes, and when no properties viewer exists.
        if ((Get.UIManager.GetActiveToolMode() & ToolModes.EditBorderRegionLinkViaCtrl) == ToolModes.EditBorderRegionLinkViaCtrl)
          return false;
        Aperture curAperture = Get.CurAperture;
        if (curAperture == null || curAperture is Hollow || curAperture is Hole)
          return false;
        return CommonForms.Instance.AperturePropertiesViewer != null;
      }
    }
  }
}
