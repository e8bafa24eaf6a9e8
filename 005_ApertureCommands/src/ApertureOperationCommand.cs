/*
 * Opens the aperture view. It is offered only when an aperture is current, that aperture does not
 * belong to a roof dormer seen in model view, and it passes the shared support check.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
  public class ApertureOperationCommand : ApertureCommandBase
  {
    protected override void OnInitialize()
    {
      ApertureUtilities.ShowApertureView();
    }

    public override bool IsAvailable
    {
      get
      {
        Aperture curAperture = Get.CurAperture;
        if (curAperture == null)
          return false;
        if (Get.UIManager.ViewMode == ViewModes.ModelView && curAperture.Owner is Priteza.Datamodel.Architect.RoofDormers.RoofDormer)
          return false;
        if (!ApertureCommandBase.IsSupportedAperture(curAperture))
          return false;
        return true;
      }
    }
  }
}
