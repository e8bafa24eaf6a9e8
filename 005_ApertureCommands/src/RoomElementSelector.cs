/*
 * Fills the hide entry group for floor and ceiling plans. On a mouse down it stores the view and
 * gathers the current room's visible objects and murals on the floor or ceiling. It adds a hide
 * command for each one whose ground shape contains the cursor. Grouped elements are offered once
 * per group through Groups, which Reset clears. Subclasses override CollectAt to gather from other
 * views.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.UI;
using System.Linq;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    internal class RoomElementSelector : EntryGroup
    {
        public RoomElementSelector()
            : base(FrameworkStrings.HIDE)
        {
        }

        /// <summary>
        /// Groups already offered in this collection. AddElementAt and
        /// FaceRoomElementSelector.CollectAt create it on demand, and it can be null before the
        /// first collection.
        /// </summary>
        protected List<GroupObject> Groups
        {
            get;
            set;
        }

        /// <summary>
        /// Separators appear only for plan and face views of a current room with more than one
        /// entry.
        /// </summary>
        public override bool HasSeparators
        {
            get
            {
                if (View == null || Priteza.Framework.Get.CurRoom == null)
                {
                    return false;
                }

                if (View.RepresentedViewMode != ViewModes.Drawing2D && View.RepresentedViewMode != ViewModes.FaceView)
                {
                    return false;
                }

                return Count > 1;
            }
        }

        public override void OnMouseDown(Priteza.Framework.UI.PritezaView view, Priteza.Geom2D.Point2D cursorPos, object obj)
        {
            base.OnMouseDown(view, cursorPos, obj);

            // View is stored before the NaN check, so it reflects the last click even when a NaN
            // cursor skips collection.
            View = view as Priteza.Framework.UI.PritezaView;

            if (cursorPos == Priteza.Geom2D.Point2D.NaN)
            {
                return;
            }

            CollectAt(cursorPos);
        }

        public Priteza.Framework.UI.PritezaView View
        {
            get;
            private set;
        }

        public override void Reset()
        {
            base.Reset();
            Groups?.Clear();
        }

        protected virtual void CollectAt(Priteza.Geom2D.Point2D cursorPos)
        {
            if (Priteza.Framework.Get.CurRoom == null)
            {
                return;
            }

            List<RoomElement> roomElementList = new List<RoomElement>();

            Priteza.Datamodel.DraftElements.AssociatedMode associated = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();

            Priteza.Datamodel.Architect.Room room = Priteza.Framework.Get.CurRoom;

            // Ceiling plans are searched only in the world work-mode category; other modes leave
            // the list empty and add nothing.
            if (associated.ViewMode == Priteza.Datamodel.DraftElements.ViewMode.Drawing2D)
            {
                roomElementList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsOnFloor(room));
                roomElementList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleMuralsOnFloor(room));
            }
            else if (associated.WorkModeCategory == Priteza.Datamodel.DraftElements.WorkModeCategories.World && associated.ViewMode == Priteza.Datamodel.DraftElements.ViewMode.CeilingDrawing2D)
            {
                roomElementList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsOnCeiling(room));
                roomElementList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleMuralsOnCeiling(room));
            }

            foreach (RoomElement roomElement in roomElementList)
                AddElementAt(roomElement, cursorPos);
        }

        /// <summary>
        /// Example: a lone cabinet and two grouped murals under the cursor yield two entries, the
        /// cabinet and the first mural. The second mural's group is already listed.
        /// </summary>
        private void AddElementAt(RoomElement element, Priteza.Geom2D.Point2D cursorPos)
        {
            if (Groups == null)
            {
                Groups = new List<GroupObject>();
            }

            if (element.GetShapeOnGround().Contains(cursorPos))
            {
                if (element.Group == null)
                {
                    Add(new HideRoomElementCommand(element));
                }
                else if (!Groups.Contains(element.Group))
                {
                    Groups.Add(element.Group);
                    Add(new HideRoomElementCommand(element));
                }
            }
        }
    }
}
