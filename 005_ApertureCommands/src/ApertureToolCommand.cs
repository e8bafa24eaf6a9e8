/*
 * Switches the UI to the aperture-moving tool. The command needs a view and is hidden while the
 * aperture view mode is active. Otherwise it requires a current aperture that passes the shared
 * support check.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
  public class ApertureToolCommand : ApertureCommandBase
  {
    protected override void OnInitialize()
    {
      Get.UIManager.SetCurrentToolType(ToolTypes.MoveAperture);
    }

    public override bool IsAvailable
    {
      get
      {
        if (View == null)
          return false;
        if (Get.UIManager.ViewMode == ViewModes.ApertureView)
          return false;
        Aperture curAperture = Get.CurAperture;
        if (curAperture == null)
          return false;
        if (!ApertureCommandBase.IsSupportedAperture(curAperture))
          return false;
        return true;
      }
    }
  }
}
