/*
 * Moves the camera to an edge-facing viewpoint. It is available only for a current edge while no
 * edges are selected. OnInitialize switches the view mode to Corneice first, then records the
 * camera as a start viewpoint and either animates to or jumps to a ToEdgeViewpoint for the current
 * room, as the user setting says.
 */
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "Редактировать плинтус". Поддерживает только редактор планировки.
    /// </summary>
    public class EdgeViewpointCommand : EdgeCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                return Get.CurEdge != null && Get.CurRoom.EdgeManager.Edges.Selected.Count == 0;
            }
        }

        #endregion Properties

        #region - - - - - - - - - - Overriden methods - - - - - - - - - -

        protected override void OnInitialize()
        {
            // The view mode is changed before the camera snapshot, so the start viewpoint is taken
            // after the switch.
            Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.Corneice);
            // The empty-named viewpoint serves as the starting point built from the current
            // camera.
            var viewpoint = new Viewpoint(string.Empty);
            viewpoint.Assign(Get.Camera);
            Viewpoint toEdgeViewpoint = new ToEdgeViewpoint();
            // The animation flag chooses MoveToViewpoint over an immediate ActivateViewpoint; both
            // receive the same arguments.
            if (Get.PritezaSettings.CurrentUserSettings.AnimateCameraDuringViewpointsChange)
            {
                ViewpointManager.Instance.MoveToViewpoint(viewpoint, toEdgeViewpoint, Get.CurRoom, false);
            }
            else
            {
                ViewpointManager.Instance.ActivateViewpoint(viewpoint, toEdgeViewpoint, Get.CurRoom, false);
            }
        }
        #endregion - - - - - - - - - - - Overriden methods - - - - - - - - - - -
    }
}
