/*
 * Helpers for IDM kitchen objects, mostly read from the current room through Get.CurRoom. They
 * find the main cabinet-like object of a group and the room object that holds a given IDMObject.
 * They also pick the most common base-cabinet mounting height, the most common wall-cabinet
 * height, and the IDM database most used in the room, and they decide whether kitchen features are
 * shown. The height and database pickers share one pattern: count each value in a dictionary, then
 * keep the entry with the highest count. On a tie, the first entry met in enumeration wins,
 * because only a strictly higher count replaces it.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.DB.IDM;

namespace Priteza.Framework.Sanitary.IDM.Helpers
{
    public class IDMUtils
    {
        /// <summary>
        /// Returns obj itself if its IDM product type is Sink, ElectricalAppliance, Worktop,
        /// WallCabinet or Chimney. Otherwise it returns the first child of obj's group whose type
        /// is TallCabinet, WallCabinet, BaseCabinet or Chimney. It returns null when there is no
        /// group or no match.
        /// </summary>
        public static RoomObject GetMainIDMGroupObject(RoomObject obj)
        {
            if (obj == null)
                return null;

            if (obj.SanitaryObject != null && obj.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                if (obj.SanitaryObject.ProductType is IDMProductType pType)
                {
                    // Any other type key falls through to the group search below; for example, a
                    // Worktop returns at once, while a BaseCabinet obj is found only via its
                    // group.
                    switch ((IDMTypeKeys)pType.TypeKey)
                    {
                        case IDMTypeKeys.Sink:
                        case IDMTypeKeys.ElectricalAppliance:
                        case IDMTypeKeys.Worktop:
                        case IDMTypeKeys.WallCabinet:
                        case IDMTypeKeys.Chimney:
                            return obj;
                    }
                }
            }

            if (obj?.Group == null)
                return null;

            // The group's child order decides which object is returned when several match, and obj
            // itself may be among the children.
            foreach (AbstractChild child in obj.Group.Children)
            {
                if (child is RoomObject rObj)
                {
                    if (rObj.SanitaryObject != null && rObj.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
                    {
                        if (rObj.SanitaryObject.ProductType is IDMProductType iProduct)
                        {
                            switch ((IDMTypeKeys)iProduct.TypeKey)
                            {
                                case IDMTypeKeys.TallCabinet:
                                case IDMTypeKeys.WallCabinet:
                                case IDMTypeKeys.BaseCabinet: // Unterschrank
                                case IDMTypeKeys.Chimney:
                                    return rObj;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Holt von einer RoomObject und den Kindobjekten die gesuchte IDM BaseTypeKey aus der Datenbank
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="typeKey"></param>
        /// <returns></returns>
        public static RoomObject GetMainIDMGroupObject(RoomObject obj, IDMTypeKeys typeKey)
        {
            // Same two-step lookup as the overload above, but one caller-given key is tested on
            // obj and on the group's children, compared as uint against TypeKey.
            if (obj == null)
                return null;

            if (obj.SanitaryObject != null && obj.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                if (obj.SanitaryObject.ProductType is IDMProductType pType)
                {
                    if (pType.TypeKey == (uint)typeKey)
                        return obj;
                }
            }

            if (obj?.Group == null)
                return null;

            foreach (AbstractChild child in obj.Group.Children)
            {
                if (child is RoomObject rObj)
                {
                    if (rObj.SanitaryObject != null && rObj.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
                    {
                        if (rObj.SanitaryObject.ProductType is IDMProductType iProduct)
                        {
                            if (iProduct.TypeKey == (uint)typeKey)
                                return rObj;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike GetMainIDMGroupObject, this tests IDMObject.BaseType from GetIDMObjectData rather
        /// than the product TypeKey. It returns the first room object of the group with one of six
        /// cabinet-like types, or null.
        /// </summary>
        public static RoomObject GetMainRoomObjectOfGroup(GroupObject groupObject)
        {
            RoomObject roomObject = null;
            if (groupObject == null)
                return null;

            foreach (RoomObject obj in groupObject.RoomObjects)
            {
                // A null anywhere in the chain gives a null switch value, which matches no case,
                // so that object is skipped.
                switch (obj.SanitaryObject?.GetIDMObjectData()?.IDMObject?.BaseType)
                {
                    case IDMTypeKeys.TallCabinet:
                    case IDMTypeKeys.Block:
                    case IDMTypeKeys.WallCabinet:
                    case IDMTypeKeys.Chimney:
                    case IDMTypeKeys.SolitaireFurniture:
                    case IDMTypeKeys.BaseCabinet:
                        roomObject = obj;
                        break;
                }
                if (roomObject != null)
                    break;
            }
            return roomObject;
        }

        public static double GetBaseCabinetMoutingHeight(List<RoomObject> roomObjects)
        {
            // Keys are exact double values, so 720.0 and 720.0000001 are counted as different
            // heights.
            Dictionary<double, int> decMounnting = new Dictionary<double, int>();

            foreach (RoomObject ro in roomObjects)
            {
                // A null ro or a RoomObject with no SanitaryObject, such as a plain model, is
                // skipped.
                IDMObjectData iD = ro?.SanitaryObject?.GetIDMObjectData();
                if (iD != null)
                {
                    // Only tall and base cabinets count towards the mounting height.
                    if (iD.IDMObject.BaseType == IDMTypeKeys.TallCabinet || iD.IDMObject.BaseType == IDMTypeKeys.BaseCabinet)
                    {
                        if (!decMounnting.ContainsKey(ro.MountingHeight))
                            decMounnting.Add(ro.MountingHeight, 1);
                        else
                            decMounnting[ro.MountingHeight]++;
                    }
                }
            }

            // 0 is returned when no tall or base cabinet is found.
            if (decMounnting.Count == 0)
                return 0;

            // Seeded with the first entry, so with mounting heights 100, 100 and 150 the counts
            // are {100:2, 150:1} and 100 is returned.
            double mostUsedHeight = decMounnting.Keys.FirstOrDefault();
            int itemCount = decMounnting[mostUsedHeight];

            foreach (var kvp in decMounnting)
            {
                if (kvp.Value > itemCount)
                {
                    mostUsedHeight = kvp.Key;
                    itemCount = kvp.Value;
                }
            }

            return mostUsedHeight;
        }

        /// <summary>
        /// Works like GetBaseCabinetMoutingHeight, but it counts the Height of wall cabinets rather
        /// than a mounting height, and it returns 0 when there are none.
        /// </summary>
        public static double GetWallCabinetsHeight(List<RoomObject> roomObjects)
        {
            Dictionary<double, int> decMounnting = new Dictionary<double, int>();

            foreach (RoomObject ro in roomObjects)
            {
                IDMObjectData iD = ro?.SanitaryObject?.GetIDMObjectData();
                if (iD != null)
                {
                    if (iD.IDMObject.BaseType == IDMTypeKeys.WallCabinet)
                    {
                        if (!decMounnting.ContainsKey(ro.Height))
                            decMounnting.Add(ro.Height, 1);
                        else
                            decMounnting[ro.Height]++;
                    }
                }
            }

            if (decMounnting.Count == 0)
                return 0;

            // With wall-cabinet heights 700, 900 and 900 the counts are {700:1, 900:2}, and 900
            // replaces the seed because 2 > 1.
            double mostUsedHeight = decMounnting.Keys.FirstOrDefault();
            int itemCount = decMounnting[mostUsedHeight];

            foreach (var kvp in decMounnting)
            {
                if (kvp.Value > itemCount)
                {
                    mostUsedHeight = kvp.Key;
                    itemCount = kvp.Value;
                }
            }

            return mostUsedHeight;
        }

        /// <summary>
        /// Scans the current room in order and returns the first room object whose IDMObject equals
        /// the argument by ==, or null.
        /// </summary>
        public static RoomObject GetRoomObjectByIdmObject(IDMObject iDMObject)
        {
            RoomObject roomObject = null;
            foreach(RoomObject ro in Get.CurRoom.RoomObjects)
            {
                if(ro?.SanitaryObject?.GetIDMObjectData()?.IDMObject == iDMObject)
                {
                    roomObject = ro;
                    break;
                }
            }

            return roomObject;
        }

        /// <summary>
        /// True when DevelopersMode is true or when IDMDbManager reports at least one database. A
        /// DevelopersMode that is not true depends on the database count alone.
        /// </summary>
        public static bool ShowKitchenFunctionality()
        {
            if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode == true
                || IDMDbManager.Instance.GetCountDatabases() > 0)
            {
                return true;
            }

            return false;
        }

        public static bool IsCornerCarcassShape(uint shapeNumberID)
        {
            // The list is rebuilt on each call; only these four shape numbers count as corner
            // carcasses.
            List<uint> shapeNumbers = new List<uint>()
            {
                18, //Eck-unterschrankkorpus rechts
                20, //eckhochschrankkorpus links
                24, //Sockelelement Ecke links
                27, //Eckkorpus
            };


            if (shapeNumbers.Contains(shapeNumberID))
                return true;

            return false;
        }

        public static IDMSanitaryDatabase GetMainDatabaseOfCurrentDocument()
        {

            // Maps each BrandID to its database and the number of IDM room objects using it.
            Dictionary<string, System.Tuple<ISanitaryDatabase, int>> dic = new Dictionary<string, System.Tuple<ISanitaryDatabase, int>>();
            // Without a current room or room-object list there is nothing to count.
            if(Get.CurRoom == null || Get.CurRoom.RoomObjects == null)
                return null;

            foreach (RoomObject room in Get.CurRoom.RoomObjects)
            {
                // Room objects from non-IDM databases are ignored.
                if(room.SanitaryObject?.DatabaseType == SanitaryDatabaseTypes.IDM)
                {
                    if (!dic.ContainsKey(room.SanitaryObject.Series.Database.BrandID))
                    {
                        System.Tuple<ISanitaryDatabase, int> item = new System.Tuple<ISanitaryDatabase, int>(room.SanitaryObject.Series.Database, 1);
                        dic.Add(room.SanitaryObject.Series.Database.BrandID, item);
                    }
                    else
                    {
                        var item = dic[room.SanitaryObject.Series.Database.BrandID];
                        // Tuple is immutable, so the count is raised by storing a new tuple with
                        // the same database.
                        dic[room.SanitaryObject.Series.Database.BrandID] = new System.Tuple<ISanitaryDatabase, int>(item.Item1, item.Item2 + 1);
                    }
                }
            }

            if (dic.Count == 0)
                return null;

            // With counts A:3, B:5, C:5 in that order, B is returned, because C's 5 is not greater
            // than B's.
            ISanitaryDatabase ret = dic.FirstOrDefault().Value.Item1;
            var maxiIt = dic.FirstOrDefault();
            foreach (var item in dic)
            {
                if(item.Value.Item2 > maxiIt.Value.Item2)
                {
                    ret = item.Value.Item1;
                    maxiIt = item;
                }
            }

            // The cast with "as" yields null when the chosen database is not an
            // IDMSanitaryDatabase.
            return ret as IDMSanitaryDatabase;
        }
    }
}
