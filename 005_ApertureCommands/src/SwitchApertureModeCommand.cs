/*
 * Toggles the editing mode of the work view's tool manager for the current aperture.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
  public class SwitchApertureModeCommand : ApertureCommandBase
  {
    protected override void OnInitialize()
    {
      ((Priteza.Framework.UI.View) Get.UIManager.StandardToolBar.WorkView).ToolManager.SwitchEditingMode();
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
        return SwitchApertureModeCommand.CanEditAperture(Get.CurAperture);
      }
    }

    public static bool CanEditAperture(Aperture aperture)
    {
      // Rejects a null aperture, a roof dormer aperture in model view, any aperture while the
      // aperture view is active, unsupported apertures, and apertures with no back face or with a
      // curved back face. The next line also rejects corner apertures.
      if (aperture == null || Get.UIManager.ViewMode == ViewModes.ModelView && aperture.Owner is Priteza.Datamodel.Architect.RoofDormers.RoofDormer || (Get.UIManager.ViewMode == ViewModes.ApertureView || !ApertureCommandBase.IsSupportedAperture(aperture) || aperture.BackAperturableFace == null) || aperture.BackAperturableFace.Surface is Priteza.Datamodel.Architect.CurvedSurface)
        return false;
      return !aperture.IsCornerAperture();
    }
  }
}
