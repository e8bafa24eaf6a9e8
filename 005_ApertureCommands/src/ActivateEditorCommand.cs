/*
 * Menu command that switches to 2D editing through MuralSizing.SwitchToEdit2D. It is offered only
 * when no edit tool mode is active, a room object is current, that object is not an Impact, and
 * the current room has no selected elements.
 */
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Impacts;

namespace ApertureCommands
{

    public class ActivateEditorCommand : ActionBase
	{
        /// <summary>
        /// Флаг возможности команды: <see cref="ActivateEditorCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                // The tool mode is tested bit by bit, so any mode that has the Edit bit set hides
                // the command, including modes combined with other bits.
                if (((Priteza.Framework.Get.UIManager.GetActiveToolMode() & Priteza.Framework.UI.Tools.ToolModes.Edit) == Priteza.Framework.UI.Tools.ToolModes.Edit)) return false; // RoomObject edit
                RoomObject curRoomObject = Priteza.Framework.Get.CurRoomObject;
                // Short-circuit order means CurRoom is read only after a non-Impact room object
                // has been found.
                return ((curRoomObject != null) && (!(curRoomObject is Impact) && Priteza.Framework.Get.CurRoom.GetSelectedElements().Count == 0));
            }
        }

        protected override void OnInitialize()
        {
            MuralSizing.SwitchToEdit2D();
		}
	}
}
