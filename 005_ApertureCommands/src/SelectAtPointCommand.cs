/*
 * Collects the room elements under a 2D point for selection, visiting the current room's murals
 * before its room objects.
 */
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class SelectAtPointCommand : ElementSelection
    {
        protected override void PopulateAt(Point2D point)
        {
            Room room = Get.CurRoom;

            // Without a current room, nothing is added.
            if (room == null)
            {
                return;
            }

            // Both lists are walked in the reverse sorted order that RoomShell returns.
            foreach (Mural item in RoomShell.GetReverseSortedMurals(room))
            {
                AddElementsAt(item, point);
            }

            foreach (RoomObject item in RoomShell.GetReverseSortedRoomObjects(room))
            {
                AddElementsAt(item, point);
            }
        }
    }
}
