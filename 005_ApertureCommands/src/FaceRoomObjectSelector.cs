/*
 * Collects hide-index entries for face and side-elevation views. This happens only when the room
 * engravings layer is on and the work mode is world. Visible room objects on the face, or in the
 * elevation, are each passed to AddObjectAt with the cursor.
 */
using System.Collections.Generic;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    internal class FaceRoomObjectSelector : RoomObjectSelector
    {
        public override bool HasSeparators
        {
            get
            {
                // Separators need the room engravings layer enabled and more than one entry; the
                // base class's view mode check is not repeated here.
                if (View == null || !View.ActiveDrawingLayers.IsEnabled(Priteza.Datamodel.Output.DrawingLayersTypes.RoomEngravings))
                {
                    return false;
                }

                return Count > 1;
            }
        }

        protected override void CollectAt(Priteza.Geom2D.Point2D cursorPos)
        {
            // RoomObjectSelector.OnMouseDown sets View before calling this, after making the same
            // layer check on the clicked view.
            if (!View.ActiveDrawingLayers.IsEnabled(Priteza.Datamodel.Output.DrawingLayersTypes.RoomEngravings))
            {
                return;
            }

            List<RoomObjectOnFace> roomObjectList = new List<RoomObjectOnFace>();

            Priteza.Datamodel.DraftElements.AssociatedMode associated = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();
            if (associated.WorkModeCategory == Priteza.Datamodel.DraftElements.WorkModeCategories.World)
            {
                if (View is Priteza.Framework.UI.BaseFaceView)
                {
                    roomObjectList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsOnFace(View as Priteza.Framework.UI.BaseFaceView, associated));
                }
                else if (View is Priteza.Framework.UI.SideElevationView)
                {
                    roomObjectList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsInElevation(View as Priteza.Framework.UI.SideElevationView, associated));
                }
            }

            foreach (RoomObjectOnFace roof in roomObjectList)
                AddObjectAt(roof.RoomObject, cursorPos);
        }
    }
}
