/*
 * Sets a room object's hide-index flag, then invalidates and updates the current draft element.
 * The object comes from the constructor when the pick list builds one command per hit. Otherwise
 * OnMouseDown looks up candidates under the cursor for the current view mode and takes one only
 * when exactly one is found. Reset clears the object so a reused command picks again.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    internal class HideRoomObjectCommand : RoomCommandBase
    {
        private RoomObject roomObject;

        public HideRoomObjectCommand()
        {
        }

        /// <summary>
        /// The command for the given object, as the pick list offers it.
        /// </summary>
        public HideRoomObjectCommand(RoomObject roomObject)
        {
            this.roomObject = roomObject;
        }

        /// <summary>
        /// Disabled without a view, with the room engravings layer off, with no object or an
        /// already hidden one, and for sanitary objects from the custom database type.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                if (View == null)
                {
                    return false;
                }

                if (!View.ActiveDrawingLayers.IsEnabled(Priteza.Datamodel.Output.DrawingLayersTypes.RoomEngravings))
                {
                    return false;
                }

                if (roomObject == null || roomObject.HideIndexInOutput)
                {
                    return false;
                }

                if (roomObject.SanitaryObject != null && roomObject.SanitaryObject.DatabaseType == Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes.Custom)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Available as soon as an object is known, even where IsEnabled would still refuse it.
        /// </summary>
        public override bool IsAvailable
        {
            get { return roomObject != null; }
        }

        public override void OnMouseDown(Priteza.Framework.UI.PritezaView view, Priteza.Geom2D.Point2D cursorPos, object obj)
        {
            base.OnMouseDown(view, cursorPos, obj);

            // An object given by the constructor is kept; the cursor lookup only fills an empty
            // command.
            if (roomObject != null)
            {
                return;
            }

            if (view == null)
            {
                return;
            }

            if (!view.ActiveDrawingLayers.IsEnabled(Priteza.Datamodel.Output.DrawingLayersTypes.RoomEngravings))
            {
                return;
            }

            List<RoomObject> candidates = new List<RoomObject>();

            Priteza.Datamodel.DraftElements.AssociatedMode associated = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();

            // The lookup depends on the mode. Floor and ceiling plans query by cursor position,
            // tiling and elevation modes query the view data at the cursor, and any other mode
            // filters face shapes against the cursor here.
            if (associated.ViewMode == Priteza.Datamodel.DraftElements.ViewMode.Drawing2D || associated.ViewMode == Priteza.Datamodel.DraftElements.ViewMode.CeilingDrawing2D)
            {
                foreach (RoomObject candidate in OutputShell.GetVisibleRoomObjects(associated, cursorPos))
                {
                    if (!candidate.HideIndexInOutput)
                    {
                        candidates.Add(candidate);
                    }
                }
            }
            else if (associated.WorkModeCategory == Priteza.Datamodel.DraftElements.WorkModeCategories.Tiling)
            {
                foreach (RoomObjectOnFace onFace in OutputShell.GetVisibleRoomElementsInTileMode(View.Data, associated, cursorPos))
                {
                    if (!onFace.RoomObject.HideIndexInOutput)
                    {
                        candidates.Add(onFace.RoomObject);
                    }
                }
            }
            else if (associated.ViewMode == Priteza.Datamodel.DraftElements.ViewMode.SideElevation)
            {
                List<RoomObjectOnFace> objectsOnElevation;
                List<MuralProjectionOnFace> muralsOnElevation;
                // The mural projections returned by this call are not used.
                OutputShell.GetVisibleRoomElementsOnElevation(View.Data, cursorPos, out objectsOnElevation, out muralsOnElevation);

                foreach (RoomObjectOnFace onFace in objectsOnElevation)
                {
                    if (!onFace.RoomObject.HideIndexInOutput)
                    {
                        candidates.Add(onFace.RoomObject);
                    }
                }
            }
            else
            {
                foreach (RoomObjectOnFace onFace in OutputShell.GetVisibleRoomObjectsOnFace(View.Data as Priteza.Framework.ModuleCommunications.FaceViewData, associated))
                {
                    if (!onFace.RoomObject.HideIndexInOutput && onFace.ShapeOnFace.Contains(cursorPos))
                    {
                        candidates.Add(onFace.RoomObject);
                    }
                }
            }

            // Zero or several candidates leave the command empty, so IsAvailable stays false. For
            // example, two overlapping objects at the cursor give no pick.
            if (candidates.Count == 1)
            {
                roomObject = candidates[0];
            }
        }

        protected override void OnInitialize()
        {
            // A command without an object, such as after two overlapping hits, does nothing.
            if (roomObject == null)
            {
                return;
            }

            roomObject.HideIndexInOutput = true;
            // Invalidate marks the calculation aspect as changed, and PerformUpdate then runs the
            // update, so the change takes effect within this call.
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.CurDraftElement, Priteza.Framework.ModuleCommunications.ChangeAspect.Calculation);
            Priteza.Framework.ModuleCommunications.ChangeManager.PerformUpdate();
        }

        public override void Reset()
        {
            base.Reset();
            roomObject = null;
        }
    }
}
