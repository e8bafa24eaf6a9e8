/*
 * Menu command that runs the RoomEditor operation for showing variations of the current room
 * object. It is offered under the same test as the sanitary browser command: a current room object
 * that has a sanitary object and does not come from the library.
 */
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.GroupObjects;

namespace ApertureCommands
{
    public sealed class ShowVariationsCommand : ActionBase
    {
        /// <summary>
        /// Флаг возможности команды: <see cref="ShowVariationsCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get 
            {
                RoomObject obj = Priteza.Framework.Get.CurRoomObject;
                return (obj != null) && (obj.SanitaryObject != null) && (obj.ObjectOrigin != RoomObject.ObjectOrigins.Library);
            }
        }

        protected override void OnInitialize()
        {
            RoomObject obj = Priteza.Framework.Get.CurRoomObject;
            // Only a missing object is checked here. The sanitary-object and origin tests are
            // enforced by IsAvailable alone.
            if (obj == null) return;
            Priteza.Framework.Get.OperationManager.Execute("void RoomEditor::ShowObjectVariations(RoomObject)", obj);
        }
    }
}
