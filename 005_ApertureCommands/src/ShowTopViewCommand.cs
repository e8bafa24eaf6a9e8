/*
 * Switches to the 3D view mode and moves the camera to a top viewpoint, starting from a viewpoint
 * filled from the current camera. The user setting for animated viewpoint changes chooses between
 * MoveToViewpoint and ActivateViewpoint. Available whenever there is a current light.
 */
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Команда перехода к виду сверху.
    /// </summary>
    public class ShowTopViewCommand : LightCommandBase3
    {
        public override bool IsAvailable
        {
            get { return Get.CurLight != null; }
        }

        protected override void OnInitialize()
        {
            Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", new object[] { ViewModes.View3D });

            // This camera snapshot is taken after the view mode change and serves as the starting
            // point of the transition.
            Viewpoint currentViewpoint = new Viewpoint(string.Empty);
            currentViewpoint.Assign(Get.Camera);
            TopViewpoint topViewpoint = new TopViewpoint();

            if (Get.PritezaSettings.CurrentUserSettings.AnimateCameraDuringViewpointsChange)
            {
                ViewpointManager.Instance.MoveToViewpoint(currentViewpoint, topViewpoint, Get.CurRoom, false);
                return;
            }

            ViewpointManager.Instance.ActivateViewpoint(currentViewpoint, topViewpoint, Get.CurRoom, false);
        }
    }
}
