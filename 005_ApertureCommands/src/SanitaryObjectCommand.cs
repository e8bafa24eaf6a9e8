/*
 * Opens the sanitary browser for the current room object. It is offered when that object has a
 * sanitary object and does not come from the library. Running it checks again for the object and
 * its sanitary object. It then runs two named operations in order: first it sets the selected
 * sanitary object, then it shows the browser.
 */
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI;
using Priteza.Datamodel.Sanitary;
using Priteza.Datamodel.Architect.GroupObjects;

namespace ApertureCommands
{

    /// <summary>
    /// Команда вызова окна выбора комплектующих (для этапа сантехники).
    /// </summary>
    public class SanitaryObjectCommand : ActionBase
    {
        /// <summary>
        /// Флаг возможности команды: <see cref="SanitaryObjectCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                RoomObject obj = Priteza.Framework.Get.CurRoomObject;
                return ((obj != null) && (obj.SanitaryObject != null) && (obj.ObjectOrigin != RoomObject.ObjectOrigins.Library));
            }
        }

        protected override void OnInitialize()
        {
            RoomObject obj = Priteza.Framework.Get.CurRoomObject;
            // OnInitialize repeats the null checks itself, so missing data makes it return without
            // running either operation.
            if (obj == null) return;
            if (obj.SanitaryObject == null) return;
            Priteza.Framework.Get.OperationManager.Execute("void ElneNo::SetSelectedSanitaryObject(ISanitary)", obj.SanitaryObject);
            Priteza.Framework.Get.OperationManager.Execute("void ElneNo::ShowSanitaryBrowser(void)", null);
        }
    }
}
