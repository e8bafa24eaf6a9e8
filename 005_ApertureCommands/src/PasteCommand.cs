/*
 * Special paste from the clipboard. It is offered when a view exists or the view mode is OpenGL, a
 * room is current, and the clipboard type is RoomObject, GroupObject or a subclass of either.
 * Running it chooses the tool by the clipboard object itself: pasteSpecial for a room object,
 * groupCopySpecial for a group. Any other object leaves the tool unchanged.
 */
using System;
using Priteza.Framework.Clipboard;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{

    /// <summary>
    /// Команда вставки из буфера (специальной).
    /// </summary>
    public class PasteCommand : ActionBase
    {



        /// <summary>
        /// Флаг возможности команды: <see cref="PasteCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                // The command is hidden only when there is no view and the mode is also not
                // OpenGL; either one is enough to go on.
                if ((View == null) && (Priteza.Framework.Get.UIManager.ViewMode != Priteza.Framework.UI.ViewModes.opengl)) return false;

                Type curType = Priteza.Framework.Clipboard.Clipboard.GetObjectType();
                if (curType == null) return false;
                if (Priteza.Framework.Get.CurRoom == null) return false;

                Type roomObjectType = typeof(RoomObject);
                Type groupType = typeof(GroupObject);
                // Exact type or subclass of either base type; any unrelated type returns false.
                return ((curType == roomObjectType) || (curType.IsSubclassOf(roomObjectType)) || (curType == groupType) || (curType.IsSubclassOf(groupType)));
            }
        }

        protected override void OnInitialize()
        {
            var cbdata = Priteza.Framework.Clipboard.Clipboard.GetDataReference();
            // Running with no clipboard data throws instead of returning quietly.
            if (cbdata == null) throw new InvalidOperationException("data == null");
            if (cbdata.Object is RoomObject)
            {
                Priteza.Framework.Get.UIManager.SetCurrentToolType(ToolTypes.pasteSpecial);
                return;
            }
            if (cbdata.Object is GroupObject)
            {
                Priteza.Framework.Get.UIManager.SetCurrentToolType(ToolTypes.groupCopySpecial);
                return;
            }
        }
    }
}
