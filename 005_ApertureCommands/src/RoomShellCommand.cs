/*
 * Element selection that, for a given position, adds the matching elements of the current room's
 * room objects and then of its murals. Both lists come from RoomShell in reverse sorted order.
 * With no current room nothing is added.
 */
using Priteza.Framework;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Geom2D;
using Priteza.Framework.UI;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI.Auxiliary;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Common;
using Priteza.Framework.Forms;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util.FileUtils;

namespace ApertureCommands
{
    public class RoomShellCommand : ElementSelection
    {
		protected override void PopulateAt(Point2D position)
		{
			Room currentRoom = Priteza.Framework.Get.CurRoom;
			if (currentRoom == null) return;

			// Room objects are added before murals.
			foreach (RoomObject roomObject in RoomShell.GetReverseSortedRoomObjects(currentRoom))
			{
				AddElementsAt(roomObject, position);
			}
			foreach (Mural mural in RoomShell.GetReverseSortedMurals(currentRoom))
			{
				AddElementsAt(mural, position);
			}
		}
	}
}
