/*
 * Removes a recess element from its parent IDM object, together with the first room object in the
 * current room that shows that element. Both removals are added to one CumulativeCommand without
 * being run. That cumulative is then invoked once with undo, and the result is returned.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Command;
using Priteza.Framework;
using System.Windows.Forms;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Architect.GroupObjects;

namespace ApertureCommands
{
    class RemoveRecessElementCommand : CabinetPlacementBase
    {
        private Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject parentObject;
        Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject recessElement;
        public RemoveRecessElementCommand(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject parentObject, Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject recessElement) :
            base("Remove IDMRecessElement")
        {
            this.parentObject = parentObject;
            this.recessElement = recessElement;
        }
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            var cumulative = new CumulativeCommand(this.Description);
            cumulative.Add(new RemoveIdmChildCommand(this.parentObject, this.recessElement));
            // Searches Get.CurRoom rather than EffectiveRoom. Room objects without IDM data are
            // skipped, and the loop stops at the first match, so at most one room object is
            // removed.
            foreach (var roomObject in Priteza.Framework.Get.CurRoom.RoomObjects)
            {
                var objectData = roomObject.SanitaryObject?.GetIDMObjectData();
                if (objectData != null)
                {
                    if (objectData.IDMObject == this.recessElement)
                    {
                        cumulative.Add(new RemoveRoomObjectCommand(roomObject));
                        break;
                    }
                }
            }
            return cumulative.InvokeWithUndo(true);
        }
    }
}
