/*
 * Assigns sequential numbers to model objects within a scope. Walls, rooms, floors, ceilings,
 * apertures, roof bevels and roof dormers are numbered per level; murals, group objects, room
 * objects and impacts per room; output pages and elevation data per document. Each GetNextID scans
 * the objects already in that scope and returns the highest matching ID plus one. Gaps left by
 * removed objects are therefore not refilled, and an empty scope yields 1. Most
 * RegisterNewInstance overloads number only objects whose ID is zero or below, and
 * UnregisterInstance and ResetID set an ID back to 0.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Output;

namespace Priteza.Datamodel.Architect
{
    /// <summary>
    /// Has only static members; the private constructor prevents creating instances.
    /// </summary>
    public class Enumerator
    {
        private Enumerator()
        {
        }

        //Выделяет следующий свободный номер для стены
        public static void RegisterNewInstance(Wall wall)
        {
            // An ID above zero counts as already assigned, so registering the same wall twice
            // keeps its number.
            if (wall.ID > 0) return;
            wall.SetID(GetNextID(wall));
        }

        /// <summary>
        /// Takes the highest ID among the walls of the wall's level plus one; for IDs 1, 2 and 5
        /// the result is 6.
        /// </summary>
        public static int GetNextID(Wall wall)
        {
            var level = wall.Level;
            var maxId = 0;
            foreach (var item in level.Walls)
            {
                if (item.ID > maxId)
                    maxId = item.ID;
            }

            return maxId + 1;
        }

        //Выделяет следующий свободный номер для проёма
        public static void RegisterNewInstance(Apertures.Aperture aperture)
        {
            if (aperture.ID > 0) return;
            aperture.SetID(GetNextID(aperture));
        }

        /// <summary>
        /// Apertures are numbered separately per opening type, because only apertures of the same
        /// type raise maxId. With doors 1 and 2 and a window 7 on the level, a new door gets 3 and
        /// a new window gets 8. A type other than the four compared never matches, so it gets 1.
        /// </summary>
        public static int GetNextID(Apertures.Aperture aperture)
        {
            var level = aperture.Level;
            var maxId = 0;
            foreach (var item in level.Apertures)
            {
                if (item.ID <= maxId) continue;
                if (aperture.OpeningType == OpeningType.Door && item.OpeningType == OpeningType.Door
                    || aperture.OpeningType == OpeningType.Window && item.OpeningType == OpeningType.Window
                    || aperture.OpeningType == OpeningType.Cabinet && item.OpeningType == OpeningType.Cabinet
                    || aperture.OpeningType == OpeningType.Hollow && item.OpeningType == OpeningType.Hollow) maxId = item.ID;
            }

            return maxId + 1;
        }

        //Выделяет следующий свободный номер для роспись
        public static void RegisterNewInstance(Murals.Mural mural)
        {
            if (mural.ID > 0) return;
            mural.SetID(GetNextID(mural));
        }

        /// <summary>
        /// Accepts any AbstractChild, so it also clears IDs of types that have no overload here.
        /// </summary>
        public static void UnregisterInstance(AbstractChild obj)
        {
            obj.SetID(0);
        }

        /// <summary>
        /// Murals are numbered per room, not per level, so murals in different rooms may share a
        /// number.
        /// </summary>
        public static int GetNextID(Murals.Mural mural)
        {
            var room = mural.Room;
            var maxId = 0;
            foreach (var item in room.Murals)
            {
                if (item.ID > maxId)
                    maxId = item.ID;
            }

            return maxId + 1;
        }

        //Выделяет следующий свободный номер для ЛГО
        public static void RegisterNewInstance(GroupObject group)
        {
            if (group.ID > 0) return;
            group.SetID(GetNextID(group));
        }

        public static void ResetID(GroupObject group)
        {
            group.SetID(0);
        }

        /// <summary>
        /// Group objects form two separate sequences in the room: LuxElement instances and all
        /// others. With a LuxElement at 4 and other groups at 1 and 2, a new LuxElement gets 5 and
        /// a new non-Lux group gets 3.
        /// </summary>
        public static int GetNextID(GroupObject group)
        {
            var room = group.Room;
            var isLux = group is LuxElement;
            var maxId = 0;
            foreach (var item in room.GroupObjects)
            {
                if (item.ID <= maxId) continue;
                if (isLux && item is LuxElement || !isLux && !(item is LuxElement))
                    maxId = item.ID;
            }

            return maxId + 1;
        }

        /// <summary>
        /// Unlike the other overloads this has no ID guard, so it always replaces the bevel's ID.
        /// </summary>
        public static void RegisterNewInstance(RoofBevel roofBevel)
        {
            roofBevel.SetID(GetNextID(roofBevel));
        }

        /// <summary>
        /// Scans the roof bevel of each wall on the level, skipping unavailable bevels and the
        /// given bevel itself, so its own current ID does not count. If other available bevels hold
        /// 1 and 2 and this one holds 5, re-registering it gives 3.
        /// </summary>
        public static int GetNextID(RoofBevel roofBevel)
        {
            var level = roofBevel.Wall.Level;
            var maxId = 0;
            foreach (var wall in level.Walls)
            {
                var bevel = wall.RoofBevel;
                if (!bevel.IsAvailable || bevel == roofBevel || bevel.ID <= maxId) continue;
                maxId = bevel.ID;
            }

            return maxId + 1;
        }

        public static void RegisterNewInstance(RoomObject roomObject)
        {
            if (roomObject.ID > 0) return;
            roomObject.SetID(GetNextID(roomObject));
        }

        /// <summary>
        /// Only room objects whose IsFinallyRoomObject is true count, so other entries in
        /// RoomObjects consume no numbers.
        /// </summary>
        public static int GetNextID(RoomObject roomObject)
        {
            var room = roomObject.Room;
            var maxId = 0;
            foreach (var item in room.RoomObjects)
            {
                if (item.IsFinallyRoomObject &&
                    item.ID > maxId)
                    maxId = item.ID;
            }

            return maxId + 1;
        }

        public static void RegisterNewInstance(RoomCeil ceil)
        {
            if (ceil.ID > 0) return;
            ceil.SetID(GetNextID(ceil));
        }

        /// <summary>
        /// Ceilings are numbered across all rooms of the level through each room's Ceil; the floor
        /// overload does the same with Floor.
        /// </summary>
        public static int GetNextID(RoomCeil ceil)
        {
            var level = ceil.Room.Level;
            var maxId = 0;
            foreach (var item in level.Rooms)
            {
                if (item.Ceil.ID > maxId)
                    maxId = item.Ceil.ID;
            }

            return maxId + 1;
        }

        public static void RegisterNewInstance(RoomFloor floor)
        {
            if (floor.ID > 0) return;
            floor.SetID(GetNextID(floor));
        }

        public static int GetNextID(RoomFloor floor)
        {
            var level = floor.Room.Level;
            var maxId = 0;
            foreach (var item in level.Rooms)
            {
                if (item.Floor.ID > maxId)
                    maxId = item.Floor.ID;
            }

            return maxId + 1;
        }

        public static void RegisterNewInstance(Room room)
        {
            if (room.ID > 0) return;
            room.SetID(GetNextID(room));
        }

        public static int GetNextID(Room room)
        {
            var level = room.Level;
            var maxId = 0;
            foreach (var item in level.Rooms)
            {
                if (item.ID > maxId)
                    maxId = item.ID;
            }

            return maxId + 1;
        }

        public static void RegisterNewInstance(Impact impact)
        {
            if (impact.ID > 0) return;
            impact.SetID(GetNextID(impact));
        }

        /// <summary>
        /// Impacts sit in the room's RoomObjects but are numbered in their own sequence, since only
        /// Impact items count.
        /// </summary>
        public static int GetNextID(Impact impact)
        {
            var room = impact.Room;
            var maxId = 0;
            foreach (var item in room.RoomObjects)
            {
                if (item is Impact && item.ID > maxId)
                    maxId = item.ID;
            }

            return maxId + 1;
        }

        public static void RegisterNewInstance(RoofDormer roofDormer)
        {
            if (roofDormer.ID > 0) return;
            roofDormer.SetID(GetNextID(roofDormer));
        }

        public static int GetNextID(RoofDormer roofDormer)
        {
            var level = roofDormer.Level;
            var maxId = 0;
            foreach (var item in level.RoofDormers)
            {
                if (item.ID <= maxId) continue;
                maxId = item.ID;
            }

            return maxId + 1;
        }

        public static void RegisterNewInstance(CustomOutputPage page)
        {
            if (page.ID > 0) return;
            page.SetID(GetNextID(page));
        }

        /// <summary>
        /// Pages are found among the keys of the document's PlanPageNodeSettings, and only keys
        /// whose Object is a CustomOutputPage count.
        /// </summary>
        public static int GetNextID(CustomOutputPage page)
        {
            var doc = page.Document;
            var maxId = 0;
            foreach (var item in doc.PlanPageNodeSettings)
            {
                if (item.Key.Object is CustomOutputPage && item.Key.Object.ID > maxId)
                    maxId = item.Key.Object.ID;
            }

            return maxId + 1;
        }

        public static void RegisterNewInstance(OutputElevationData data, Document.Document doc)
        {
            if (data.ID > 0) return;
            data.SetID(GetNextID(doc));
        }

        /// <summary>
        /// Although it takes only a document, it counts just OutputElevationData keys, so it serves
        /// elevation data numbering.
        /// </summary>
        public static int GetNextID(Document.Document doc)
        {
            var maxId = 0;
            foreach (var item in doc.PlanPageNodeSettings)
            {
                if (item.Key.Object is OutputElevationData && item.Key.Object.ID > maxId)
                    maxId = item.Key.Object.ID;
            }

            return maxId + 1;
        }
    }
}
