/*
 * Puts a room object back under the parent it had when the command was built. If that parent is a
 * GroupObject missing from the room, it is added back to the room. The group passed in then has
 * its location set up again, and the reparenting is announced.
 */
using Priteza.Framework.Command;
using System;
using System.Linq;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using CommonClasses;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.GroupObjects;
using System.Windows;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.UI;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza_SD = System.Drawing;


namespace ApertureCommands
{
    class ReparentRoomObjectCommand : UndoCommand
    {
        readonly RoomObject roomObject;
        readonly AbstractChild oldParent;
        readonly GroupObject groupObject;
        internal ReparentRoomObjectCommand(Command parent, RoomObject item, GroupObject group) : base(parent)
        {
            roomObject = item;
            // The parent is read at construction, so a later SetParent on the object does not
            // change where DoCommand puts it.
            oldParent = item.Parent;
            groupObject = group;
        }
        protected override Command DoCommand()
        {
            Room curRoom = Get.CurRoom;

            roomObject.SetParent(oldParent);
            GroupObject parentGroupObject = oldParent as GroupObject;

            if (parentGroupObject != null && !curRoom.GroupObjects.Contains(parentGroupObject))
                curRoom.GroupObjects.Add(parentGroupObject);

            // SetupLocation(true) runs on the group given to the constructor, not on the restored
            // parent.
            groupObject.SetupLocation(true);

            ChangeManager.Invalidate(roomObject, ChangeAspect.Reparented);

            return base.DoCommand();
        }
    }
}
