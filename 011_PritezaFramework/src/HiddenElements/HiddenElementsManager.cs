/*
 * Tracks hidden room elements in the order they were added, through one lazily created shared
 * instance. Creating the instance subscribes to current-mural and current-room-object changes,
 * which prune the list through Refresh, and to main-document closing, which empties it.
 * GetLastElement returns the most recently added entry. HiddenObjectsCount counts hidden items
 * directly from the building rather than from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Framework.HiddenElements
{
    public class HiddenElementsManager
    {
        private List<RoomElement> HiddenElements { get; set; }

        /// <summary>
        /// Handlers are attached only here, so changes made before the first Instance access are
        /// not tracked.
        /// </summary>
        private HiddenElementsManager()
        {
            HiddenElements = new List<RoomElement>();

            Datamodel.Document.Updator.CurMural.Change += SelectedElements_ChangeMural;
            Datamodel.Document.Updator.CurRoomObject.Change += SelectedElements_ChangeSanitaryObject;

            Get.DocumentManager.OnClosedMainDocument += ClosedMainDocument;
        }

        private void ClosedMainDocument()
        {
            HiddenElements.Clear();
        }

        private static HiddenElementsManager instance;

        public static HiddenElementsManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new HiddenElementsManager();
                return instance;
            }
        }

        private void SelectedElements_ChangeSanitaryObject()
        {
            // With no current room every tracked entry is dropped, which also keeps Refresh from
            // dereferencing a null room.
            if (Get.CurRoom == null)
            {
                HiddenElements.Clear();
                return;
            }

            Refresh();
        }

        private void SelectedElements_ChangeMural()
        {
            if (Get.CurRoom == null)
            {
                HiddenElements.Clear();
                return;
            }

            Refresh();
        }

        public void AddHiddenElement(RoomElement element)
        {
            // Duplicates are ignored, so hiding an element that is already tracked keeps its
            // original position.
            if (!HiddenElements.Contains(element))
                HiddenElements.Add(element);
        }

        public void Refresh()
        {
            // Iterates over a copy because removing from the list while enumerating it would
            // throw. An entry is dropped when it is no longer hidden or no longer in the current
            // room's matching collection. Get.CurRoom must be set whenever any entry is a Mural,
            // RoomObject or GroupObject.
            foreach (var element in new List<RoomElement>(HiddenElements))
            {
                if (!element.Hidden)
                    HiddenElements.Remove(element);

                else if (element is Mural && !Get.CurRoom.Murals.Contains(element))
                    HiddenElements.Remove(element);

                else if (element is RoomObject && !Get.CurRoom.RoomObjects.Contains(element))
                    HiddenElements.Remove(element);

                else if (element is GroupObject && !Get.CurRoom.GroupObjects.Contains(element))
                    HiddenElements.Remove(element);
            }
        }

        public RoomElement GetLastElement()
        {
            if (!HiddenElements.Any())
                return null;
            return HiddenElements.Last();
        }

        /// <summary>
        /// Counts across every level and room of the current building. Murals count whenever
        /// hidden; room objects count only when useAll is true or IsSkipedHiddenObject returns
        /// false. For example, two hidden objects (one skipped) and one hidden mural give 3, or 2
        /// with useAll false.
        /// </summary>
        public int HiddenObjectsCount(bool useAll = true)
        {
            int hidden = 0;

            foreach (var level in Get.CurBuilding.Levels)
                foreach (var room in level.Rooms)
                {
                    hidden += room.RoomObjects.Count(a => a.Hidden && (useAll || !IsSkipedHiddenObject(a)));
                    hidden += room.Murals.Count(m => m.Hidden);
                }

            return hidden;
        }

        public static bool IsSkipedHiddenObject(RoomObject roomObject)
        {
            // A null object, a null SanitaryObject or missing IDM data is never skipped.
            var idmObjectData = roomObject?.SanitaryObject?.GetIDMObjectData();

            if (idmObjectData == null)
                return false;

            if ((int) roomObject.SanitaryObject.GetObjectSubcategory() == 837000)
                return true;

            //Napojovacky
            if (IDMWorktopObject.IsWorktopConnection(idmObjectData.IDMObject))
                return true;

            return false;
        }
    }
}
