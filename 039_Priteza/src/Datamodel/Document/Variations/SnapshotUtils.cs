/*
 * Compares a room with a snapshot's room, element by element, and reports which room elements
 * differ. GetElementsToReplace matches the snapshot's group objects, ungrouped murals and
 * ungrouped room objects against the room through RoomElementsChecker, and collects the flattened
 * matches. It then returns the room's child elements left unmatched, with group objects sorted to
 * the front.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;

namespace Priteza.Datamodel.Document.Variations
{
    public static class SnapshotUtils
    {
        public static List<RoomElement> GetElementsToReplace(Room room, RoomSnapshot snapshot, out List<RoomElement> foundElements)
        {
            List<RoomElement> foundElementsInternal = new List<RoomElement>();
            var snapshotRoom = snapshot.GetRoom();
            foreach (var groupObject in snapshotRoom.GroupObjects)
            {
                var equalGroupObject = RoomElementsChecker.FindEqualElement(room, groupObject);
                if (equalGroupObject != null)
                {
                    foundElementsInternal.AddRange(equalGroupObject.GetElementsFlat());
                }
            }

            // Roof corner murals from the snapshot count as found without a lookup, and the room's
            // own roof corner murals are left out of the unmatched list below, so they never cause
            // a mismatch.
            foreach (var mural in snapshotRoom.Murals)
            {
                if(mural is RoofCornerMural)
                {
                    foundElementsInternal.Add(mural);
                    continue;
                }
                if (mural.Group == null)
                {
                    if (mural.Room == null)
                    {
                        // A mural with no room is skipped; the murals after it are still matched.
                        continue;
                    }

                    var equalMural = RoomElementsChecker.FindEqualElement(room, mural);
                    if (equalMural != null)
                    {
                        foundElementsInternal.AddRange(equalMural.GetElementsFlat());
                    }
                }
            }

            foreach (var roomObject in snapshotRoom.RoomObjects)
            {
                if (roomObject.Group == null)
                {
                    var equalRoomObject = RoomElementsChecker.FindEqualElement(room, roomObject);
                    if (equalRoomObject != null)
                    {
                        foundElementsInternal.AddRange(equalRoomObject.GetElementsFlat());
                    }
                }
            }

            var notFoundElements = room.GetAllChildElements().Where(roomElement => !foundElementsInternal.Contains(roomElement) && !(roomElement is RoofCornerMural)).ToList();
            foundElements = foundElementsInternal;

            // Removes repeated entries compared with ==, keeping the first; j-- rechecks the slot
            // the removal shifted into, so [a, b, a, a] becomes [a, b]. GetSnapshot compares this
            // count with the room's element count, so an element matched twice would otherwise
            // inflate it.
            for (int i = 0; i < foundElements.Count - 1; i++)
            {
                for (int j = i + 1; j < foundElements.Count; j++)
                {
                    if (foundElements[i] == foundElements[j])
                    {
                        foundElements.RemoveAt(j);
                        j--;
                    }

                }
            }

            notFoundElements.Sort(new RoomElementsGroupComparer());
            notFoundElements.Reverse();
            return notFoundElements;

        }
    }

    public class RoomElementsGroupComparer : IComparer<RoomElement>
    {
        /// <summary>
        /// A GroupObject on the left ranks higher, one on the right ranks lower, and other pairs
        /// tie; after the reversal in GetElementsToReplace, group objects lead the list.
        /// </summary>
        public int Compare(RoomElement x, RoomElement y)
        {
            if (x is GroupObject)
                return 1;

            if (y is GroupObject)
                return -1;

            return 0;
        }
    }
}
