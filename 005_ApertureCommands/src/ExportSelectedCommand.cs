/*
 * Menu command that runs the Irrlicht3DView operation for exporting selected room elements, with a
 * null argument. The null-conditional makes it hidden when there is no current room or the room
 * returns a null selection list.
 */
using Priteza.Framework;

namespace ApertureCommands
{

	public class ExportSelectedCommand : MenuCommand
	{
        /// <summary>
        /// Флаг возможности команды: <see cref="ExportSelectedCommand"/>.
        /// </summary>
        public override bool IsAvailable { get { return Priteza.Framework.Get.CurRoom?.GetSelectedElements() != null; } }

        protected override void OnInitialize()
        {
            Priteza.Framework.Get.OperationManager.Execute("void Irrlicht3DView::ExportSelectedRoomElements()", null);
        }
    }
}
