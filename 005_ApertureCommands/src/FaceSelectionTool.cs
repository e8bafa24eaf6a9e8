/*
 * Fills a pick menu with the walls and room objects that lie under a point clicked in a face view.
 * PopulateAt records the point and, in simple wall, animation and both form-work modes, runs
 * CollectElements, which adds one toggle or invoke entry per hit element. Grouped elements are
 * listed once per group, tracked in visitedGroups, which lives only for one PopulateAt call.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;

namespace ApertureCommands;

public class FaceSelectionTool : ElementSelection
{
    private System.Collections.Generic.List<GroupObject> visitedGroups;

    private ConstructionFace currentFace;

    private Point2D pickPoint;

    protected override void PopulateAt(Priteza.Geom2D.Point2D point)
    {
		Room curRoom = Get.CurRoom;
		if (curRoom != null)
		{
			currentFace = curRoom.CurrentVisibleFace;
			pickPoint = point;
			if (Get.UIManager.WorkMode == WorkModes.SimpleWall || Get.UIManager.WorkMode == WorkModes.Animation || Get.UIManager.WorkMode == WorkModes.FormWorkAddElements || Get.UIManager.WorkMode == WorkModes.FormWorkEdit)
			{
				CollectElements();
			}
			visitedGroups = null;
		}
    }

    public override void Reset()
    {
	    base.Reset();
	    visitedGroups?.Clear();
	    currentFace = null;
    }

    private void CollectElements()
    {
		// One list serves all three passes, so a group already hit through a wall isn't listed
		// again through another wall or a room object.
		visitedGroups = new System.Collections.Generic.List<GroupObject>();
		BaseFaceView baseFaceView = View as BaseFaceView;
		// Outside a face view nothing is collected.
		if (baseFaceView == null)
		{
			return;
		}
		// Each ungrouped hit is added; of a group only the first hit element gets an entry.
		foreach (MuralOnFace mural in baseFaceView.MuralsOnFace)
		{
			if (mural.ShapeOnPlane.Contains(pickPoint))
			{
				if (mural.Mural.Group == null)
				{
					Add(new ToggleMuralCommand(mural.Mural, false));
				}
				else if (!visitedGroups.Contains(mural.Mural.Group))
				{
					visitedGroups.Add(mural.Mural.Group);
					Add(new ToggleMuralCommand(mural.Mural, false));
				}
			}
		}
		foreach (MuralOnFaceEx mural2 in baseFaceView.MuralsOnFaceEx)
		{
			if (!mural2.ShapeOnPlane.Contains(pickPoint))
			{
				continue;
			}
			if (mural2.Mural.Group == null)
			{
				Add(new ToggleMuralCommand(mural2.Mural, false));
				continue;
			}
			if (!visitedGroups.Contains(mural2.Mural.Group))
			{
				visitedGroups.Add(mural2.Mural.Group);
				Add(new ToggleMuralCommand(mural2.Mural, false));
			}
		}
		foreach (RoomObjectOnFace item in baseFaceView.RoomObjectsOnFace)
		{
			if (!item.ShapeOnPlane.Contains(pickPoint))
			{
				continue;
			}
			RoomObject roomObject = item.RoomObject;
			if (roomObject.Group == null)
			{
				Add(new InvokeRoomObjectCommand(roomObject, false));
			}
			else if (!visitedGroups.Contains(roomObject.Group))
			{
				visitedGroups.Add(roomObject.Group);
				Add(new InvokeRoomObjectCommand(roomObject, false));
			}
		}
    }
}
