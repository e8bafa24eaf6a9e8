/*
 * Switches to a camera view aimed at the current room object or mural. In Default or Object mode,
 * availability needs a current room object with at most one room object selected. In Mural mode,
 * it needs a current mural with at most one mural selected. Other work modes, or no current room,
 * give false.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public sealed class ShowSideViewCommand : MenuCommand
    {
        /// <inheritdoc />
        public override bool IsAvailable
        {
            get
            {
                if (Get.CurRoom == null)
                    return false;
                if (Get.UIManager.WorkMode == WorkModes.Default || Get.UIManager.WorkMode == WorkModes.Object)
                {
                    if (Get.CurRoom.RoomObjects.Selected.Count > 1)
                        return false;
                    return Get.CurRoomObject != null;
                }
                if (Get.UIManager.WorkMode != WorkModes.Mural)
                    return false;
                return Get.CurRoom.Murals.Selected.Count <= 1 && Get.CurMural != null;
            }
        }

        protected override void OnInitialize()
        {
            RoomElement theRoomElement = Get.GetCurrentRoomElement();
            // The present view mode is stored into these defaults before it is changed to Hidden,
            // so they keep the mode the user came from.
            ZoomToObjectCommand.DefaultViewMode = Get.UIManager.ViewMode;
            ZoomToRegionCommand.DefaultViewMode = Get.UIManager.ViewMode;
            ViewApertureCommand.ApertureViewMode = Get.UIManager.ViewMode;
            Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", new object[] { ViewModes.Hidden });
            // The starting viewpoint captures the current camera and the current level's invisible
            // objects. The camera then moves from this viewpoint to the element viewpoint, either
            // animated or immediately, depending on the user setting.
            var viewpoint = new Viewpoint(string.Empty);
            viewpoint.Assign(Get.Camera);
            viewpoint.SaveInvisibleObjects(Get.CurLevel);
            var elementViewpoint = new Priteza.Datamodel.Priteza.Datamodel.Viewpoints.CameraViewOfRoomElementViewpoint(theRoomElement, Get.Camera);
            if (Get.PritezaSettings.CurrentUserSettings.AnimateCameraDuringViewpointsChange)
                ViewpointManager.Instance.MoveToViewpoint(viewpoint, elementViewpoint, Get.CurRoom, false);
            else
                ViewpointManager.Instance.ActivateViewpoint(viewpoint, elementViewpoint, Get.CurRoom, false);
        }
    }
}
