/*
 * Clears the hide-index flag on every hidden room object visible in the current view, then
 * invalidates and updates the current draft element. GetHiddenRoomObjects decides, by view mode,
 * which objects count. It serves both IsEnabled, which needs at least one, and OnInitialize, which
 * unhides them, so the entry is enabled only when there is something to unhide.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    internal class UnhideRoomObjectsCommand : RoomCommandBase
    {
        public override bool IsAvailable
        {
            get { return true; }
        }

        public override bool IsEnabled
        {
            get
            {
                // Requires a current room, a view and the room engravings layer before scanning
                // for hidden objects.
                if (Priteza.Framework.Get.CurRoom == null)
                {
                    return false;
                }

                if (View == null)
                {
                    return false;
                }

                if (!View.ActiveDrawingLayers.IsEnabled(Priteza.Datamodel.Output.DrawingLayersTypes.RoomEngravings))
                {
                    return false;
                }

                return GetHiddenRoomObjects().Count > 0;
            }
        }

        /// <summary>
        /// Returns an empty list rather than null when there is no view or the layer is off, so
        /// callers can read Count without a null check.
        /// </summary>
        private List<RoomObject> GetHiddenRoomObjects()
        {
            List<RoomObject> roomObjectList = new List<RoomObject>();

            if (View == null || !View.ActiveDrawingLayers.IsEnabled(Priteza.Datamodel.Output.DrawingLayersTypes.RoomEngravings))
            {
                return roomObjectList;
            }

            Priteza.Datamodel.DraftElements.AssociatedMode associated = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();

            Priteza.Datamodel.Architect.Room room = Priteza.Framework.Get.CurRoom;

            // Floor plans are scanned in any work-mode category. Ceiling, face and elevation views
            // are scanned only in the world category, and other categories yield nothing.
            if (associated.ViewMode == Priteza.Datamodel.DraftElements.ViewMode.Drawing2D)
            {
                foreach (RoomObject roomObject in Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsOnFloor(room))
                {
                    if (roomObject.HideIndexInOutput)
                    {
                        roomObjectList.Add(roomObject);
                    }
                }
            }
            else if (associated.WorkModeCategory == Priteza.Datamodel.DraftElements.WorkModeCategories.World)
            {
                if (associated.ViewMode == Priteza.Datamodel.DraftElements.ViewMode.CeilingDrawing2D)
                {
                    foreach (RoomObject roomObject in Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsOnCeiling(room))
                    {
                        if (roomObject.HideIndexInOutput)
                        {
                            roomObjectList.Add(roomObject);
                        }
                    }
                }
                else
                {
                    // face, elevation

                    List<RoomObjectOnFace> roomObjectOnFaceList = new List<RoomObjectOnFace>();

                    // In world mode, a view that is neither a face view nor a side elevation
                    // leaves the list empty.
                    if (View is Priteza.Framework.UI.BaseFaceView)
                    {
                        roomObjectOnFaceList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsOnFace(View as Priteza.Framework.UI.BaseFaceView, associated));
                    }
                    else if (View is Priteza.Framework.UI.SideElevationView)
                    {
                        roomObjectOnFaceList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsInElevation(View as Priteza.Framework.UI.SideElevationView, associated));
                    }

                    // Unlike the selectors, no cursor test is made: every hidden object in the
                    // view is included.
                    foreach (RoomObjectOnFace roomObjectOnPlane in roomObjectOnFaceList)
                    {
                        if (roomObjectOnPlane.RoomObject.HideIndexInOutput)
                        {
                            roomObjectList.Add(roomObjectOnPlane.RoomObject);
                        }
                    }
                }
            }

            return roomObjectList;
        }

        protected override void OnInitialize()
        {
            // The list is built once, before any flag changes, so clearing flags during the loop
            // does not change which objects are visited.
            foreach (RoomObject roomObject in GetHiddenRoomObjects())
                roomObject.HideIndexInOutput = false;

            // Invalidating and then performing the update applies the changed flags within this
            // call, as HideRoomObjectCommand does.
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.CurDraftElement, Priteza.Framework.ModuleCommunications.ChangeAspect.Calculation);
            Priteza.Framework.ModuleCommunications.ChangeManager.PerformUpdate();
        }
    }
}
