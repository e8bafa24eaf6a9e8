/*
 * Switches to the aperture view mode and then moves the camera to a front-of-aperture viewpoint
 * for the current room.
 */
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
  public class FrontViewOfApertureCommand : ApertureCommandBase
  {
    protected override void OnInitialize()
    {
      Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", (object) ViewModes.ApertureView);
      // The starting viewpoint is a snapshot of the current camera, so the transition begins from
      // the present view.
      Viewpoint viewpoint1 = new Viewpoint(string.Empty);
      viewpoint1.Assign(Get.Camera);
      Priteza.Datamodel.Viewpoints.FrontViewOfApertureViewpoint viewpoint2 = new Priteza.Datamodel.Viewpoints.FrontViewOfApertureViewpoint();
      // With the user setting on, the camera animates to the target; otherwise the target
      // viewpoint is activated at once.
      if (Get.PritezaSettings.CurrentUserSettings.AnimateCameraDuringViewpointsChange)
        ViewpointManager.Instance.MoveToViewpoint(viewpoint1, (Viewpoint) viewpoint2, Get.CurRoom, false);
      else
        ViewpointManager.Instance.ActivateViewpoint(viewpoint1, (Viewpoint) viewpoint2, Get.CurRoom, false);
    }

    public override bool IsAvailable
    {
      get
      {
        return Get.CurAperture != null;
      }
    }
  }
}
