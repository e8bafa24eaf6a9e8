/*
 * Fills the hide-index entry group for floor and ceiling plans. A mouse down with a valid cursor
 * and the room engravings layer on stores the view. It then collects the current room's visible
 * room objects whose ground shape contains the cursor and adds a hide-index command for each one
 * not already hidden. Subclasses override CollectAt for face and elevation views and reuse
 * AddObjectAt.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    internal class RoomObjectSelector : EntryGroup
    {
        public RoomObjectSelector()
            : base(FrameworkStrings.HIDE_INDEX)
        {
        }

        /// <summary>
        /// Separators need a current room, the room engravings layer, a plan or face view, and more
        /// than one entry.
        /// </summary>
        public override bool HasSeparators
        {
            get
            {
                if (View == null || Priteza.Framework.Get.CurRoom == null)
                {
                    return false;
                }

                if (!View.ActiveDrawingLayers.IsEnabled(Priteza.Datamodel.Output.DrawingLayersTypes.RoomEngravings))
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

        public override void OnMouseDown(PritezaView view, Priteza.Geom2D.Point2D cursorPos, object obj)
        {
            // Unlike RoomElementSelector, entries are collected before base.OnMouseDown runs, and
            // the view is stored only once both checks pass.
            if (cursorPos == Priteza.Geom2D.Point2D.NaN)
            {
                return;
            }

            if (!view.ActiveDrawingLayers.IsEnabled(Priteza.Datamodel.Output.DrawingLayersTypes.RoomEngravings))
            {
                return;
            }

            View = view;
            CollectAt(cursorPos);
            base.OnMouseDown(view, cursorPos, obj);
        }

        public PritezaView View
        {
            get;
            private set;
        }

        protected virtual void CollectAt(Priteza.Geom2D.Point2D cursorPos)
        {
            if (Priteza.Framework.Get.CurRoom == null)
            {
                return;
            }

            List<RoomObject> roomObjectList = new List<RoomObject>();

            Priteza.Datamodel.DraftElements.AssociatedMode associated = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();

            Priteza.Datamodel.Architect.Room room = Priteza.Framework.Get.CurRoom;

            if (associated.ViewMode == Priteza.Datamodel.DraftElements.ViewMode.Drawing2D)
            {
                roomObjectList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsOnFloor(room));
            }
            else if (associated.WorkModeCategory == Priteza.Datamodel.DraftElements.WorkModeCategories.World && associated.ViewMode == Priteza.Datamodel.DraftElements.ViewMode.CeilingDrawing2D)
            {
                roomObjectList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsOnCeiling(room));
            }

            foreach (RoomObject roomObject in roomObjectList)
                AddObjectAt(roomObject, cursorPos);
        }

        /// <summary>
        /// Objects already hidden are skipped, so this path never offers to hide an index twice.
        /// There is no grouping here, so each hit object gets its own entry.
        /// </summary>
        protected void AddObjectAt(RoomObject roomObject, Priteza.Geom2D.Point2D cursorPos)
        {
            if (roomObject.HideIndexInOutput)
            {
                return;
            }

            if (roomObject.GetShapeOnGround().Contains(cursorPos))
            {
                Add(new HideRoomObjectCommand(roomObject));
            }
        }
    }
}
