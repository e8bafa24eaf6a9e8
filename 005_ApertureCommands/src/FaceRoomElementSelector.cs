/*
 * Fills the hide entry group for face and side-elevation views. In world work mode it gathers
 * visible room objects, plus mural projections in elevations. It keeps those whose face shape
 * contains the cursor and adds one hide command per ungrouped element or per group. The inherited
 * Groups list records groups already offered, so a group with several hit members appears only
 * once.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    internal class FaceRoomElementSelector : RoomElementSelector
    {
        /// <summary>
        /// Separators appear only when the view is known and more than one entry was collected.
        /// Unlike the base class, the view mode is not checked here.
        /// </summary>
        public override bool HasSeparators
        {
            get
            {
                if (View == null)
                {
                    return false;
                }

                return Count > 1;
            }
        }

        protected override void CollectAt(Priteza.Geom2D.Point2D cursorPos)
        {
            List<RoomObjectOnFace> roomObjectList = new List<RoomObjectOnFace>();
            List<MuralProjectionOnFace> muralList = new List<MuralProjectionOnFace>();

            Priteza.Datamodel.DraftElements.AssociatedMode associated = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();
            // Outside the world work-mode category both lists stay empty, so nothing is collected.
            if (associated.WorkModeCategory == Priteza.Datamodel.DraftElements.WorkModeCategories.World)
            {
                if (View is Priteza.Framework.UI.BaseFaceView)
                {
                    roomObjectList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsOnFace(View as Priteza.Framework.UI.BaseFaceView, associated));
                }
                else if (View is Priteza.Framework.UI.SideElevationView)
                {
                    roomObjectList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleRoomObjectsInElevation(View as Priteza.Framework.UI.SideElevationView, associated));
                    muralList.AddRange(Priteza.Framework.UI.Auxiliary.OutputShell.GetVisibleMuralProjectionsOnFace(View.Data as Priteza.Framework.ModuleCommunications.SideElevationViewData, associated));
                }
            }

            // Groups may have been nulled by an earlier collection that found nothing, so it is
            // recreated before AddElement uses it.
            if (Groups == null)
            {
                Groups = new System.Collections.Generic.List<Priteza.Datamodel.Architect.GroupObjects.GroupObject>();
            }

            foreach (RoomObjectOnFace roof in roomObjectList.Where(x => x.ShapeOnFace.Contains(cursorPos)))
            {
                AddElement(roof.RoomObject);
            }

            foreach (MuralProjectionOnFace mupr in muralList.Where(x => x.ShapeOnFace.Contains(cursorPos)))
            {
                AddElement(mupr.Mural);
            }

            // When no entry was added, Groups is dropped, and the next CollectAt recreates it.
            if (Count == 0)
            {
                Groups = null;
            }
        }

        /// <summary>
        /// Example: two murals in the same group under the cursor give one entry, for the first.
        /// The second finds its group already in Groups and is skipped.
        /// </summary>
        private void AddElement(RoomElement element)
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
