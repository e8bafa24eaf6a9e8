/*
 * Fills the hidden-object menu with the hidden room objects and murals from every level of the
 * current building. Elements whose ground shape contains the picked point are added first. In any
 * view other than plan, the point is replaced by NaN, so no area test is made and every hidden
 * element is added. If the area pass leaves the menu empty, all hidden elements are listed
 * instead. The groups gathered along the way are appended last.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class AreaHiddenSelectionTool : HiddenSelectionTool
    {
        protected override void OnPointPicked(Point2D aPoint)
        {
            if (Get.CurRoom == null || Get.CurBuilding == null)
                return;
            if (View != null && View.CurrentViewMode != ViewModes.Plan)
                aPoint = Point2D.NaN;
            var roomElementList = new List<RoomElement>();
            foreach (Level level in Get.CurBuilding.Levels)
            {
                foreach (Room room in level.Rooms)
                {
                    foreach (RoomObject roomObject in room.RoomObjects)
                    {
                        if (roomObject.Hidden)
                        {
                            CollectHiddenInArea(roomObject, aPoint);
                            roomElementList.Add(roomObject);
                        }
                    }
                    foreach (Mural mural in room.Murals)
                    {
                        if (mural.Hidden)
                        {
                            CollectHiddenInArea(mural, aPoint);
                            roomElementList.Add(mural);
                        }
                    }
                }
            }
            // This is the fallback when nothing lay under the point: every hidden element found is
            // listed.
            if (Count == 0 && roomElementList.Count > 0)
            {
                foreach (RoomElement element in roomElementList)
                    AddHiddenItem(element);
            }
            if (Groups == null)
                return;
            foreach (GroupObject group in Groups)
                AddHiddenItem(group);
        }
    }
}
