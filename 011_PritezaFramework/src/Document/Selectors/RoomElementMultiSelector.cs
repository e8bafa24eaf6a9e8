/*
 * Tracks which room elements are selected in the current room of the current document. It keeps no
 * selection of its own: it reads and writes three separate Selected lists, one each for room
 * objects, murals and group objects. Add and Remove send an element to the list that matches its
 * runtime type. Count, RoomElements and Contains read those lists back in a fixed order: room
 * objects, then murals, then group objects. Contains also counts an element as selected when it
 * sits inside a selected group or selected mural.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel;

namespace Priteza.Framework.Document.Selectors
{
    /// <summary>
    /// Selection handler for RoomElements
    /// </summary>
    public class RoomElementMultiSelector
    {
        /// <summary>
        /// Needs a current document and room, because it does not check for null. An element that
        /// matches none of the three types is ignored.
        /// </summary>
        public void Add(RoomElement roomElement)
        {
            // This test is separate from the Mural/GroupObject chain below, so an element is
            // checked against RoomObject whatever the outcome of the other two tests.
            if (roomElement is RoomObject)
                Get.Document.CurrentRoom.RoomObjects.Selected.Add(roomElement as RoomObject);
            if (roomElement is Mural)
                Get.Document.CurrentRoom.Murals.Selected.Add(roomElement as Mural);
            else if (roomElement is GroupObject)
                Get.Document.CurrentRoom.GroupObjects.Selected.Add(roomElement as GroupObject);
        }

        /// <summary>
        /// Mirrors Add: the same type tests pick the list to remove from. An element that is not in
        /// its list is not an error here.
        /// </summary>
        public void Remove(RoomElement roomElement)
        {
            if (roomElement is RoomObject)
                Get.Document.CurrentRoom.RoomObjects.Selected.Remove(roomElement as RoomObject);
            if (roomElement is Mural)
                Get.Document.CurrentRoom.Murals.Selected.Remove(roomElement as Mural);
            else if (roomElement is GroupObject)
                Get.Document.CurrentRoom.GroupObjects.Selected.Remove(roomElement as GroupObject);
        }

        /// <summary>
        /// Does nothing when there is no document or current room, so it can be called before a
        /// room is loaded.
        /// </summary>
        public void Clear()
        {
            if (Get.Document == null || Get.Document.CurrentRoom == null)
                return;
            Get.Document.CurrentRoom.RoomObjects.Selected.Clear();
            Get.Document.CurrentRoom.Murals.Selected.Clear();
            Get.Document.CurrentRoom.GroupObjects.Selected.Clear();
        }

        /// <summary>
        /// The sum of the three lists. It is 0 when there is no document or room. For example, 2
        /// room objects, 1 mural and 0 groups give 3.
        /// </summary>
        public int Count
        {
            get
            {
                if (Get.Document == null || Get.Document.CurrentRoom == null)
                    return 0;
                return Get.Document.CurrentRoom.RoomObjects.Selected.Count + Get.Document.CurrentRoom.Murals.Selected.Count + Get.Document.CurrentRoom.GroupObjects.Selected.Count;
            }
        }

        /// <summary>
        /// A read-only view over a fresh list built by RoomElements, so callers cannot change the
        /// selection through it.
        /// </summary>
        public IList<RoomElement> SelectedRoomElements
        {
            get { return RoomElements.AsReadOnly(); }
        }

        /// <summary>
        /// Builds a new list on every access, so the result is a snapshot that later selection
        /// changes do not alter. It needs a current room.
        /// </summary>
        public List<RoomElement> RoomElements
        {
            get
            {
                List<RoomElement> roomElements = new List<RoomElement>();
                roomElements.AddRange(Get.Document.CurrentRoom.RoomObjects.Selected);
                roomElements.AddRange(Get.Document.CurrentRoom.Murals.Selected);
                roomElements.AddRange(Get.Document.CurrentRoom.GroupObjects.Selected);

                return roomElements;
            }
        }

        /// <summary>
        /// Checks in four stages and returns true at the first match: a direct match, a mural or
        /// room object that is a child of a selected group, a face of a mural inside a selected
        /// group, and a face of a selected mural. Each RoomElements access rebuilds the combined
        /// list.
        /// </summary>
        public bool Contains(AbstractChild association)
        {

            // Stage one: the association is itself one of the selected elements.
            if (association is RoomElement && RoomElements.Contains(association as RoomElement))
                return true;

            // we fix case where group object is selected and has some association selected
            List<GroupObject> groupInSel = new List<GroupObject>();
            foreach (RoomElement i in RoomElements)
            {
                var t = i as GroupObject;
                if (t != null)
                    groupInSel.Add(t);
            }

            // Stage two: each selected group is tested against a child mural, a face of its
            // murals, or a child room object.
            foreach (var group in groupInSel)
            {
                Mural mural = association as Mural;
                if (mural != null && group.Children.Contains(mural))
                    return true;

                ConstructionFace constructionFace = association as ConstructionFace;
                if (constructionFace != null && group != null)
                {
                    foreach (var grpMural in group.Murals)
                    {
                        foreach (var face in grpMural.AllFaces)
                        {
                            if (constructionFace == face)
                                return true;
                        }
                    }
                }

                RoomObject obj = association as RoomObject;
                if (obj != null && group.Children.Contains(obj))
                    return true;
            }

            // we fix case where some mural is selected and has some face selected
            List<Mural> muralInSel = new List<Mural>();
            foreach (RoomElement i in RoomElements)
            {
                Mural mural = i as Mural;
                if (mural != null)
                    muralInSel.Add(mural);
            }

            // Stage three: this cast is null when the association is not a ConstructionFace, so
            // the comparison only matches a real face.
            ConstructionFace face2 = association as ConstructionFace;
            foreach (var mural in muralInSel)
            {
                foreach (var face in mural.AllFaces)
                {
                    if (face2 == face)
                        return true;
                }
            }
            return false;
        }
    }
}
