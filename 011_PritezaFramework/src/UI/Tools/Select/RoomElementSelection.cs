/*
 * Collects the visible room objects and murals of the current room whose ground shape passes the
 * inherited ContainsImpl test. It follows the same walk as the face-view selection, with hidden
 * elements skipped and grouped elements replaced by a group, but it tests GetShapeOnGround instead
 * of a projection, so it needs no view. Every add is guarded by a Contains check, so the result
 * holds each element or group at most once.
 */
using System;
using System.Collections;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Tools.Select
{
    /// <summary>
    /// This class describes a list of Room elements (RoomObjects and Murals) that are enabled to add to a selection.
    /// </summary>
    public sealed class RoomElementSelection : PritezaSelection<RoomElement>
    {
        public override ICollection GetSelectedObjects()
        {
            Room room = Get.CurRoom;
            RoomElementCollection re = new RoomElementCollection();

            // No current room gives an empty collection, not null.
            if (room == null)
                return re;

            foreach (RoomObject rObj in room.RoomObjects)
            {
                if (rObj.Hidden == true)
                    continue;
                AddRoomElement(rObj, re);
            }

            foreach (Mural rObj in room.Murals)
            {
                if (rObj.Hidden == true)
                    continue;
                AddRoomElement(rObj, re);
            }

            return re;
        }

        private void AddRoomElement(RoomElement rObj, RoomElementCollection re)
        {
            // Every element is tested by its footprint on the ground, whatever its height.
            Area roomObjArea = rObj.GetShapeOnGround();

            if (ContainsImpl(roomObjArea))
            {

                // A hit on a grouped element adds a group. The root parent group is added when the
                // explorer is not active, and the direct group when it is.
                if (rObj.Group != null)
                {
                    if (!re.Contains(rObj.Group))
                    {
                        if (!Get.UIManager.ExplorerActivated())
                        {
                            RoomElement endGroup = rObj.GetRootParentGroup();
                            if (!re.Contains(endGroup))
                            {
                                re.Add(endGroup);
                            }
                        }
                        else
                        {
                            re.Add(rObj.Group);
                        }
                    }
                }
                else if (!re.Contains(rObj))
                {
                    re.Add(rObj);
                }
            }
        }
    }
}
