/*
 * Collects the visible room objects and murals of the current room whose shape, projected onto the
 * face view given to the constructor, passes the inherited ContainsImpl test. GetSelectedObjects
 * walks the room objects first and then the murals, skipping hidden ones, and hands each to
 * AddRoomElement. A grouped element is replaced by a group: its root parent group when the
 * explorer is not active, and its immediate group when it is. Every add is guarded by a Contains
 * check, so a group hit by several members appears once.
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
    public sealed class RoomElementOnFaceSelection : PritezaSelection<RoomElement>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view"></param>
        public RoomElementOnFaceSelection(BaseFaceView view)
        {
            // AddRoomElement dereferences View for every visible element, so it must be set before
            // GetSelectedObjects runs.
            View = view;
        }

        #region RoomElementSelection Members

        private BaseFaceView View { get; set; }

        #endregion

        public override ICollection GetSelectedObjects()
        {
            Room room = Get.CurRoom;
            RoomElementCollection re = new RoomElementCollection();

            // No current room gives an empty collection, not null.
            if (room == null)
                return re;

            foreach (RoomObject rObj in room.RoomObjects)
            {
                // Hidden elements are skipped before any projection lookup, so they can never be
                // selected here.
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
            // Elements this face view has no projection for are skipped, so only what the face
            // actually shows can be selected.
            var f = View.FindProjectedObject(rObj);

            if (f == null)
                return;
            
            Area roomObjArea = f.ShapeOnPlane;

            if (ContainsImpl(roomObjArea))
            {

                // For a grouped element the group is added instead of the element itself.
                if (rObj.Group != null)
                {
                    if (!re.Contains(rObj.Group))
                    {
                        // When the explorer is active only the immediate group is added. Otherwise
                        // the topmost parent group is added, which can differ from rObj.Group, so
                        // it is checked for duplicates on its own.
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
