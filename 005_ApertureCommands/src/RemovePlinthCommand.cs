/*
 * Removes a plinth from its parent IDM object. In the same cumulative command it also removes the
 * first room object of the current room whose IDM data is that plinth. The loop stops at the first
 * match, so at most one room object is removed. The combined command runs at once and its undo is
 * returned.
 */
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class RemovePlinthCommand : CabinetPlacementBase
    {
        private IDMObject parentIdm;
        private IDMObject plinth;

        public RemovePlinthCommand(IDMObject parentIdm, IDMObject plinth)
            : base("Remove Plinth")
        {
            this.parentIdm = parentIdm;
            this.plinth = plinth;
        }

        protected override Command DoCommand()
        {
            CumulativeCommand command = new CumulativeCommand(base.Description);
            command.Add(new RemoveIdmChildCommand(this.parentIdm, this.plinth));
            foreach (var roomObject in Get.CurRoom.RoomObjects)
            {
                var objectData = roomObject.SanitaryObject as IDMObjectData;
                if (objectData != null && objectData.IDMObject == this.plinth)
                {
                    command.Add(new RemoveRoomObjectCommand(roomObject));
                    break;
                }
            }
            return command.InvokeWithUndo(true);
        }
    }
}
