/*
 * Builds an IDMKitchenTemplate from the current room of the current document by turning the IDM
 * sanitary objects hung on walls into kitchen rows. CreateTemplate groups the room's objects by
 * parent wall, putting those above Y 400 into island rows. It picks a starting wall by its corner,
 * top and bottom cabinet counts, then passes each wall's objects to BuildKitchenRowBottomAndTop.
 * That method places bottom cabinets before top cabinets, because top cabinets only attach to row
 * items the bottoms created, and it decides whether the row runs left-to-right or right-to-left.
 * Each object goes through AddObjectToTemplateInternal, which finds or creates the row, and then
 * AddObjectToRowOrConnectedRow, which places it and links rows that meet at a corner cabinet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Template;
using Priteza.Framework.Document;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Geom3D;
using static Priteza.Datamodel.Architect.SanitaryObjects.ISanitary;

namespace Priteza.Framework.Sanitary.IDM.Variation
{
    public class IDMKitchenTemplateBuilder
    {
        /// <summary>
        /// Distance threshold in the same units as Wall.Length and connector X. It is compared with
        /// the gap between an object's right end (connector X plus width) and the wall's end: a gap
        /// below it means the object sits at the wall's end. For example, on a 3000 wall an object
        /// at X 2700 with width 200 leaves 100, which is under 150.
        /// </summary>
        private const double StartCornerToRegularCabinet = 150;

        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance.
        /// </summary>
        private static IDMKitchenTemplateBuilder instance;

        /// <summary>
        /// Maps each room object that was placed in the template to the IDMObject it was placed as.
        /// CreateTemplate clears it, AddObjectToRowOrConnectedRow fills it, and only the first
        /// mapping per room object is kept.
        /// </summary>
        private Dictionary<RoomObject, IDMObject> lstObjectsInTemplate = new Dictionary<RoomObject, IDMObject>();

     
        /// <summary>
        /// Private so that instances come only from Instance. Because only one instance is ever
        /// made, the document-created handler is subscribed once.
        /// </summary>
        private IDMKitchenTemplateBuilder()
        {
            Get.DocumentManager.OnNewMainDocumentCreated += OnNewMainDocumentCreated;
        }

        private void OnNewMainDocumentCreated()
        {
        }

        #region RoomObjects And CollectionEvents RoomChanged

        private void Wall_WallChanged(Wall sender)
        {
            SubscribeToRoomObjectsCollectionsEvents();
        }

        public void SubscribeToRoomObjectsCollectionsEvents()
        {
        }

        private void UnSubscribeToRoomObjectsPropertyChangeEvents()
        {
        }

        private void RoomObjects_CollectionChanged(int sender, RoomObject oldValue)
        {
        }

        private void RoomObjects_CollectionChanged(int sender, RoomObject oldValue, RoomObject newValue)
        {
        }

        private void RemoveFromTemplate(RoomObject roomObject)
        {
            Remove(roomObject);
        }

        private void AddRoomObjectToTemplate(RoomObject roomObject)
        {
            AddToTemplate(roomObject);
        }

        #endregion


        #region Singleton

        /// <summary>
        /// Creates the builder lazily on first access and returns that same instance on every later
        /// access.
        /// </summary>
        public static IDMKitchenTemplateBuilder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new IDMKitchenTemplateBuilder();
                }

                return instance;
            }
        }

        #endregion

        public void AddToTemplate(RoomObject roomObject)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        public void Remove(RoomObject roomObject)
        {
        }

        /// <summary>
        /// Rebuilds a template from scratch on each call, so placements from an earlier call never
        /// leak into the new template.
        /// </summary>
        public IDMKitchenTemplate CreateTemplate()
        {
            // Clearing first means lstObjectsInTemplate only reflects objects placed by this call.
            lstObjectsInTemplate.Clear();

            // Runs before the loop below reads item.Connector for each room object.
            Priteza.Framework.Document.DocumentManager.ReconnectObjects(Get.Document, true);
            
            //copy data from default setings
            IDMKitchenTemplate kitchenTemplate = new IDMKitchenTemplate();
            // The brand/variation layer map is taken from the document, so the template uses the
            // document's current settings.
            kitchenTemplate.MapIDMBrandVariationPropertiesLayers = Get.Document.MapIDMBrandVariationPropertiesLayers;

            // Objects at or below Y 400, grouped by the wall their connector hangs on; these
            // become the regular wall rows.
            Dictionary<Wall, List<RoomObject>> roomObjectsPerWall = new Dictionary<Wall, List<RoomObject>>();

            // special objects on top of wall
            Dictionary<Wall, List<RoomObject>> roomObjectsPerWallIsland = new Dictionary<Wall, List<RoomObject>>();

            // ToList takes a snapshot of the room's objects before iterating. Objects whose
            // connector parent is not a Wall are skipped entirely and never reach the template.
            foreach (RoomObject item in Get.Document.CurrentLevel.CurrentRoom.RoomObjects.ToList())
            {
                Wall parentWall = item.Connector.Parent as Wall;
                if (parentWall != null)
                {
                    Point3D location = item.Location;
                    // The strict > sends an object at exactly Y 400 to the regular wall rows, not
                    // the island rows.
                    if (location.Y > 400)
                    {
                        if (!roomObjectsPerWallIsland.ContainsKey(parentWall))
                        {
                            roomObjectsPerWallIsland.Add(parentWall, new List<RoomObject>() { item });
                        }
                        else
                        {
                            roomObjectsPerWallIsland[parentWall].Add(item);
                        }

                        
                    }
                    else
                    {
                        if (!roomObjectsPerWall.ContainsKey(parentWall))
                        {
                            roomObjectsPerWall.Add(parentWall, new List<RoomObject>() { item });
                        }
                        else
                        {
                            roomObjectsPerWall[parentWall].Add(item);
                        }

                      
                    }
                }
            }

            // The running best candidate for the first wall to build. Anonymous-type instances
            // with the same member names and types share one type, so the branches below can
            // reassign it.
            var bestWallObject = new
            {
                Wall = (Wall)null,
                CountCornerCabinets = 0,
                CountTopCabinets = 0,
                CountBottomCabinets = 0
            };

            // מחפש את הקיר עם מספר קופסות הגדול ביותר של קוביות בפינה
            foreach (var pair in roomObjectsPerWall)
            {
                // The chain below decides whether this wall replaces the current best. Traced
                // example: wall A (corner 1, top 2, bottom 3) is taken because nothing is chosen
                // yet. Wall B (corner 1, top 3) replaces it, since its corner count is equal and
                // it has more tops. Wall C (corner 0, bottom 5, top 0) fails every branch, because
                // its corner count is lower, so B stays.
                var wall = pair.Key;
                var roomObjects = pair.Value;

                // Corner cabinets count only when they are BaseCabinet-typed, so each one is also
                // counted in bottomCabinets below.
                var cornerCabinets = roomObjects.Where(a =>
                    IsFullCabinetOrCornerCabinet(a.SanitaryObject?.GetIDMObjectData()?.IDMObject) &&
                    a.SanitaryObject?.GetIDMObjectData()?.IDMObject?.BaseType == IDMTypeKeys.BaseCabinet
                ).ToList();

                var topCabinets = roomObjects.Where(a =>
                    a.SanitaryObject?.GetIDMObjectData()?.IDMObject?.BaseType == IDMTypeKeys.WallCabinet
                ).ToList();

                // Bottom count includes sink bottoms and base cabinets. BottomCornerCabinet is not
                // counted here, although BuildKitchenRowBottomAndTop treats it as a bottom object.
                var bottomCabinets = roomObjects.Where(a =>
                    a.SanitaryObject?.GetIDMObjectData()?.IDMObject?.BaseType == IDMTypeKeys.SinkBottom ||
                    a.SanitaryObject?.GetIDMObjectData()?.IDMObject?.BaseType == IDMTypeKeys.BaseCabinet
                ).ToList();

                if (bestWallObject.Wall == null)
                {
                    bestWallObject = new
                    {
                        Wall = wall,
                        CountCornerCabinets = cornerCabinets.Count,
                        CountTopCabinets = topCabinets.Count,
                        CountBottomCabinets = bottomCabinets.Count
                    };
                }
                else if (cornerCabinets.Count == bestWallObject.CountCornerCabinets && topCabinets.Count > bestWallObject.CountTopCabinets)
                {
                    bestWallObject = new
                    {
                        Wall = wall,
                        CountCornerCabinets = cornerCabinets.Count,
                        CountTopCabinets = topCabinets.Count,
                        CountBottomCabinets = bottomCabinets.Count
                    };

                }
                else if (cornerCabinets.Count >= bestWallObject.CountCornerCabinets &&
                    bottomCabinets.Count >= bestWallObject.CountBottomCabinets &&
                    bottomCabinets.Count > 0
                    )
                {
                    bestWallObject = new
                    {
                        Wall = wall,
                        CountCornerCabinets = cornerCabinets.Count,
                        CountTopCabinets = topCabinets.Count,
                        CountBottomCabinets = bottomCabinets.Count
                    };

                }
                else if (cornerCabinets.Count >= bestWallObject.CountCornerCabinets &&
                    topCabinets.Count >= bestWallObject.CountTopCabinets &&
                    topCabinets.Count > 0)
                {
                    bestWallObject = new
                    {
                        Wall = wall,
                        CountCornerCabinets = cornerCabinets.Count,
                        CountTopCabinets = topCabinets.Count,
                        CountBottomCabinets = bottomCabinets.Count
                    };
                   
                }

            }

            // The chosen wall is built first, and the remaining walls follow in dictionary
            // enumeration order. Build order matters because rows and corner links created for
            // earlier walls change how later walls are placed.
            List<Wall> lstWallOrder = new List<Wall>();
            if (bestWallObject.Wall != null)
            {
                lstWallOrder.Add(bestWallObject.Wall);
            }
            foreach (var pair in roomObjectsPerWall)
            {
                if (!lstWallOrder.Contains(pair.Key))
                {
                    lstWallOrder.Add(pair.Key);
                }
            }

            foreach (var wall in lstWallOrder)
            {
                // Every wall in lstWallOrder came from roomObjectsPerWall's keys, so this indexer
                // always finds an entry.
                var roomObjects = roomObjectsPerWall[wall];
                if (roomObjects is not null)
                {
                    BuildKitchenRowBottomAndTop(kitchenTemplate, wall, roomObjects);
                }
            }


            // Island rows are built only after every regular wall row exists, so island base
            // cabinets can look up the regular row of the same wall and its corner cabinets.
            foreach (var pair in roomObjectsPerWallIsland)
            {
                var wall = pair.Key;
                var roomObjects = pair.Value;
                if (roomObjects is not null)
                {
                    BuildKitchenRowBottomAndTop(kitchenTemplate, wall, roomObjects, isIsland: true);
                }
            }

            return kitchenTemplate;
        }

        /// <summary>
        /// Places one wall's objects into the template in two passes: bottom cabinets first, then
        /// wall cabinets and hood objects. Both passes use the same direction, so top cabinets meet
        /// the row items they attach to in matching order.
        /// </summary>
        private void BuildKitchenRowBottomAndTop(IDMKitchenTemplate kitchenTemplate, Wall wall, List<RoomObject> roomObjects, bool isIsland = false)
        {
            // A null list adds nothing and leaves the template unchanged.
            if (roomObjects == null)
            {
                return;
            }

            var bottomObjectTypes = new List<IDMTypeKeys>
            {
                IDMTypeKeys.BaseCabinet,
                IDMTypeKeys.SinkBottom,
                IDMTypeKeys.BottomCornerCabinet,
            };
            var topObjectTypes = new List<IDMTypeKeys>
            {
                IDMTypeKeys.WallCabinet
            };
            var topHoodObjectTypes = new List<IDMEquipmentTypes>
            {
                IDMEquipmentTypes.HoodCash,
                IDMEquipmentTypes.Extractor_hood
            };

            // Keeps only IDM-database objects whose base type is a bottom type. These are sorted
            // with tortaZa.XComparer and, if needed, reversed before placement.
            var bottomObjects = roomObjects
                .Where(a => a.SanitaryObject?.DatabaseType == SanitaryDatabaseTypes.IDM &&
                            bottomObjectTypes.Contains(a.SanitaryObject.GetIDMObjectData().IDMObject.BaseType)).ToList();
            bottomObjects.Sort(new tortaZa.XComparer());

            // Decided after sorting, so that reversing flips the comparer's order when the row is
            // filled from the right.
            bool reverseOrder = haveToPlaceBottomCabinetsFromRight(bottomObjects, wall, kitchenTemplate);

            if (reverseOrder)
            {
                bottomObjects.Reverse();
            }


            foreach (var bottomObject in bottomObjects)
            {
                // Each call may create the wall's row on its first object, and for corner cabinets
                // it may also create a connected row on a neighbouring wall.
                AddObjectToTemplateInternal(bottomObject, kitchenTemplate, isIsland);
            }

            List<RoomObject> topObjects = roomObjects.Where(a => a.SanitaryObject?.DatabaseType == SanitaryDatabaseTypes.IDM &&
                                                                topObjectTypes.Contains(a.SanitaryObject.GetIDMObjectData().IDMObject.BaseType)).ToList();

            // Adds parentless objects that carry a hood or extractor equipment, whatever their
            // base type, so hoods are placed with the top pass.
            List<RoomObject> topHoodHandleErrorObjects = roomObjects.Where(a => a.SanitaryObject?.DatabaseType == SanitaryDatabaseTypes.IDM &&
                                                               a.SanitaryObject.GetIDMObjectData().IDMObject.Parent == null &&
                                                               a.SanitaryObject.GetIDMObjectData().IDMObject.HasEquipmentsAny(topHoodObjectTypes)).ToList();

            topObjects.AddRange(topHoodHandleErrorObjects);

            // The combined top list is re-sorted so the added hood objects fall into position,
            // then given the same reversal as the bottom objects.
            topObjects.Sort(new tortaZa.XComparer());
            if (reverseOrder)
            {
                topObjects.Reverse();
            }

            List<RoomObject> objectNotAdded = new List<RoomObject>();
            foreach (var topObj in topObjects)
            {
                // A false result means no row item accepted this object, for example a wall
                // cabinet that overlaps no bottom cabinet enough.
                bool res = AddObjectToTemplateInternal(topObj, kitchenTemplate, isIsland);

                if (res == false)
                {
                    objectNotAdded.Add(topObj);
                }
            }
        }


        /// <summary>
        /// Returns true when the wall's row should be filled from its right end. A single
        /// BaseCabinet corner cabinet near the wall's end decides it first. With no corner
        /// cabinets, the bottom object with the smallest InternalID decides it. Otherwise the flag
        /// of an existing row for the wall is used, and with no such row the result is false.
        /// </summary>
        private bool haveToPlaceBottomCabinetsFromRight(List<RoomObject> bottomObjects, Wall wall, IDMKitchenTemplate kitchenTemplate)
        {
            List<RoomObject> bottomCornerObjects = bottomObjects.Where(a => IsFullCabinetOrCornerCabinet(a.SanitaryObject.GetIDMObjectData().IDMObject) &&
                                                                a.SanitaryObject.GetIDMObjectData().IDMObject.BaseType == IDMTypeKeys.BaseCabinet).ToList();

            //it should be most common case enought
            if (bottomCornerObjects.Count == 1)
            {
                RoomObject item = bottomCornerObjects[0];
                // For example, with a wall of length 2400, a corner at X 2100 and width 200, 2400
                // - 2300 = 100 < 150, so the row is filled from the right. If the gap is 150 or
                // more, the code falls through to the existing-row check.
                if (wall.Length - (item.Connector.Location.X + item.Width) < StartCornerToRegularCabinet)
                {
                    return true;
                }
            }

            // ound the most left object
            if (bottomCornerObjects.Count == 0 && bottomObjects.Count > 0)
            {

                // find the first object from left
                int minID = bottomObjects.Min(a => a.InternalID);
                // minID comes from the same list, so a matching item always exists here and
                // FirstOrDefault never returns null.
                RoomObject item = bottomObjects.FirstOrDefault(a => a.InternalID == minID);

                // if the first object from left is close to wall, that mean place the objects from right and not from left
                if (wall.Length - (item.Connector.Location.X + item.Width) < StartCornerToRegularCabinet)
                {
                    return true;
                }
            }

            // place object from right
            if (kitchenTemplate.MapKitchenRow.ContainsKey(wall.ID.ToString()))
            {
                // A row can already exist here when an earlier wall's corner cabinet created it in
                // AddObjectToRowOrConnectedRow. In that case the row was given the opposite of
                // that earlier row's direction, and that direction is reused.
                return kitchenTemplate.MapKitchenRow[wall.ID.ToString()].PlaceObjectFromRightToLeft;
            }


            return false;
        }

        /// <summary>
        /// Finds or creates the row for the object's parent wall and places the object there. It
        /// returns false when the object has no IDM data, no BasicProfile, no connector or no wall
        /// parent, or when the row already contains it. Regular rows and island rows are kept in
        /// separate maps, each looked up by the wall ID string.
        /// </summary>
        public bool AddObjectToTemplateInternal(RoomObject roomObject, IDMKitchenTemplate kitchenTemplate, bool isIsland = false, bool tryToAddRowWithObjects = false)
        {
            bool result = false;
            // A null roomObject makes the whole conditional chain null, so it exits through the
            // check below.
            IDMObjectData idmObjectData = roomObject?.SanitaryObject.GetIDMObjectData();
            if (idmObjectData is null)
            {
                return result;
            }

            if (idmObjectData.IDMObject.BasicProfile is null)
            {
                return result;
            }

            if (roomObject.Connector is null)
            {
                return result;
            }

            IDMObject idmObject = idmObjectData.IDMObject;

            Wall parentWall = roomObject.Connector.Parent as Wall;
            if (parentWall is null)
            {
                return result;
            }

            string wallKey = parentWall.ID.ToString();

            if (isIsland == false)
            {
                if (!kitchenTemplate.MapKitchenRow.ContainsKey(wallKey))
                {
                    var newKitchenRow = new IDMKitchenRow(parentWall);
                    kitchenTemplate.MapKitchenRow.Add(newKitchenRow.WallInfo.Name, newKitchenRow);

                    // Only the first object placed in a new row sets its direction. It uses the
                    // same 150 end-gap test as haveToPlaceBottomCabinetsFromRight, so a first
                    // object ending within 150 of the wall's end flips the row.
                    if (newKitchenRow.Wall.Length - (roomObject.Connector.Location.X + roomObject.Width) < StartCornerToRegularCabinet)
                    {
                        newKitchenRow.PlaceObjectFromRightToLeft = true;
                    }

                    result = AddObjectToRowOrConnectedRow(idmObject, newKitchenRow, parentWall, roomObject, kitchenTemplate, tryToAddRowWithObjects: tryToAddRowWithObjects);
                }
                else
                {
                    IDMKitchenRow kitchenRow = kitchenTemplate.MapKitchenRow[wallKey];
                    // Skips objects the row already holds, so repeated calls for the same object
                    // add nothing and return false.
                    if (kitchenRow.Contains(idmObject) == false)
                    {
                        result = AddObjectToRowOrConnectedRow(idmObject, kitchenRow, parentWall, roomObject, kitchenTemplate, tryToAddRowWithObjects: tryToAddRowWithObjects);
                    }
                }
            }
            else
            {
                if (!kitchenTemplate.MapKitchenRowsForIsland.ContainsKey(wallKey))
                {
                    // just use the wall as reference to the right and left
                    var newKitchenRow = new IDMKitchenRow(parentWall);
                    // Island rows use the wall only as a left/right reference; their actual
                    // position comes from LocationX and LocationY below.
                    newKitchenRow.Island = true;
                    kitchenTemplate.MapKitchenRowsForIsland.Add(newKitchenRow.WallInfo.Name, newKitchenRow);

                    // use the location to know exactly location row
                    newKitchenRow.LocationY = roomObject.Location.Y;
                    newKitchenRow.LocationX = roomObject.Location.X;
                    // For an object rotated 180 degrees, the row's Y is moved back by the object's
                    // thickness. For example, Y 900 with thickness 600 gives a row Y of 300.
                    if (roomObject.Connector.RotationZ == 180)
                    {
                        newKitchenRow.LocationY = roomObject.Location.Y - roomObject.Thickness;

                    }

                    result = AddObjectToRowOrConnectedRow(idmObject, newKitchenRow, parentWall, roomObject, kitchenTemplate, isIsland: isIsland, tryToAddRowWithObjects: tryToAddRowWithObjects);
                }
                else
                {
                    IDMKitchenRow kitchenRow = kitchenTemplate.MapKitchenRowsForIsland[wallKey];
                    if (kitchenRow.Contains(idmObject) == false)
                    {
                        result = AddObjectToRowOrConnectedRow(idmObject, kitchenRow, parentWall, roomObject, kitchenTemplate, isIsland: isIsland, tryToAddRowWithObjects: tryToAddRowWithObjects);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Places idmObject by its base type and returns whether it was placed. Base cabinets and
        /// sink bottoms always succeed. Wall cabinets and qualifying ovens succeed only if a row
        /// item's span covers them. Any other type returns false. Every success is recorded in
        /// lstObjectsInTemplate.
        /// </summary>
        private bool AddObjectToRowOrConnectedRow(IDMObject idmObject, IDMKitchenRow kitchenRow, Wall connectedWall,
            RoomObject currentRoomObject, IDMKitchenTemplate kitchenTemplate, bool isIsland = false, bool tryToAddRowWithObjects = false)
        {
            if (idmObject.BaseType == IDMTypeKeys.BaseCabinet || idmObject.BaseType == IDMTypeKeys.BottomCornerCabinet)
            {
                if (!isIsland)
                {
                    kitchenRow.AddBottomCabinet(idmObject);
                }

                // A corner cabinet on a regular wall is also registered in a row on the
                // neighbouring wall, so both walls can build around the same corner.
                if (IsFullCabinetOrCornerCabinet(idmObject) && !isIsland)
                {
                    //try to find the wall colise to the corner
                    Wall wallOfBottomCorner = connectedWall.FirstKnot.Walls.Where(x => x != connectedWall).FirstOrDefault();

                    // if the distance is small beween the ender cabitet to the wall pick the other connected wall
                    if (kitchenRow.Wall.Length - (currentRoomObject.Connector.Location.X + currentRoomObject.Width) < StartCornerToRegularCabinet)
                    {
                        // A corner near the wall's end uses the wall at the end knot; otherwise it
                        // uses the wall at the first knot. In both cases it takes the first wall
                        // at that knot other than this one.
                        wallOfBottomCorner = connectedWall.EndKnot.Walls.Where(x => x != connectedWall).FirstOrDefault();
                    }
                    else
                    {
                        wallOfBottomCorner = connectedWall.FirstKnot.Walls.Where(x => x != connectedWall).FirstOrDefault();
                    }


                    // ad another kitchen row whos do not holde any object, but actually only holds the corner cabient
                    IDMKitchenRow connectedKitchenRow = null;
                    // אם אין עוד עם עם פינה על זווית 90%
                    if (!kitchenTemplate.MapKitchenRow.ContainsKey(wallOfBottomCorner.ID.ToString()))
                    {
                        // The new row runs in the opposite direction to this one, so both rows
                        // start from the shared corner. Linking in both directions lets
                        // top-cabinet placement find the partner row.
                        connectedKitchenRow = new IDMKitchenRow(wallOfBottomCorner, !kitchenRow.PlaceObjectFromRightToLeft);
                        connectedKitchenRow.ConnectedRows.Add(kitchenRow);
                        kitchenRow.ConnectedRows.Add(connectedKitchenRow);

                        kitchenTemplate.MapKitchenRow.Add(connectedKitchenRow.WallInfo.Name, connectedKitchenRow);
                    }
                    else
                    {
                        connectedKitchenRow = kitchenTemplate.MapKitchenRow[wallOfBottomCorner.ID.ToString()];

                        // The contains checks keep each link single when a row is reached through
                        // more than one corner.
                        if (!kitchenRow.ConnectedRows.Contains(connectedKitchenRow))
                        {
                            kitchenRow.ConnectedRows.Add(connectedKitchenRow);
                        }

                        if (!connectedKitchenRow.ConnectedRows.Contains(kitchenRow))
                        {
                            connectedKitchenRow.ConnectedRows.Add(kitchenRow);
                        }
                    }
                    
                    // Adds the corner to the neighbouring row as well, with the second argument
                    // set to true.
                    connectedKitchenRow.AddBottomCabinet(idmObject, true);
                }

                if (isIsland)
                {
                    // An island base cabinet only links to the regular row of the same wall if
                    // that row exists, which CreateTemplate ensures by building regular walls
                    // first.
                    if (kitchenTemplate.MapKitchenRow.ContainsKey(connectedWall.ID.ToString()))
                    {
                        IDMKitchenRow connectedKitchenRow = kitchenTemplate.MapKitchenRow[connectedWall.ID.ToString()];

                        // find the row with objects
                        var cornerIDMObjects = connectedKitchenRow.GetCornerCabinets();

                        // find corner cabinet that hava objects (that have sinks)
                        foreach (var iDMObject in cornerIDMObjects)
                        {
                            // Only corner cabinets with this island object attached on their left
                            // or right side link the two rows.
                            if (iDMObject.ConnectedToRightSideObjects.Contains(idmObject) || iDMObject.ConnectedToLeftSideObjects.Contains(idmObject))
                            {
                                kitchenRow.ConnectedRows.Add(connectedKitchenRow);
                                connectedKitchenRow.ConnectedRows.Add(kitchenRow);
                                // add the copy to know that corner has sink and add the objects left to right right to left to wall. dosn't matter
                                var newCorner = kitchenRow.AddBottomCabinet(iDMObject, true);
                                
                                // most common case there is one item
                                kitchenRow.Swap(newCorner, kitchenRow.RowItems.First());
                            }
                        }
                    }
                }

                // add right part

                if (isIsland)
                {
                    // Island base cabinets are added here rather than at the top of the branch, so
                    // any linked corner above is added before them. A positive connector rotation
                    // is carried onto the new row item.
                    var item = kitchenRow.AddBottomCabinet(idmObject);
                    if (currentRoomObject.Connector.RotationZ > 0)
                    {
                        item.RotationZ = currentRoomObject.Connector.RotationZ;
                    }
                    
                }

            }
            else if (idmObject.BaseType == IDMTypeKeys.SinkBottom)
            {
                kitchenRow.AddBottomCabinet(idmObject);
            }
            else if (idmObject.BaseType == IDMTypeKeys.WallCabinet || idmObject.BaseType == IDMTypeKeys.BuildInOven &&
               idmObject.Parent is null &&
                idmObject.HasEquipmentsAny(new List<IDMEquipmentTypes>
                    {
                        IDMEquipmentTypes.Extractor_hood,
                        IDMEquipmentTypes.HoodCash
                    }))
            {
                // Set only when some row item accepts the object; without one the method returns
                // false and records nothing.
                bool existRowObject = false;
                foreach (var rowObject in kitchenRow.RowItems)
                {


                    // The item's span is derived from its end position minus its width, in the
                    // row's own direction.
                    double endPosition = rowObject.GetEndPosittion();
                    double startPosition = endPosition - rowObject.GetWidth();

                    // if order flip, need to switch positons, because end position and start wont works backward
                    if (kitchenRow.PlaceObjectFromRightToLeft)
                    {
                        // Maps the span into wall coordinates for a right-to-left row. Example:
                        // wall 3000, end 1200, width 600 gives start 600; after mapping, start is
                        // 1800 and end is 2400.
                        endPosition = kitchenRow.Wall.Length - endPosition;
                        double tmpStartPosition = endPosition;
                        startPosition = kitchenRow.Wall.Length - startPosition;
                        endPosition = startPosition;
                        startPosition = tmpStartPosition;
                    }

                    // deal with pierce between pieces.The original code requires that the piece be completely contained within the plotting.
                    double leftSideHoodObject = currentRoomObject.Location.X + 5;
                    double rightSideHoodObject = currentRoomObject.Location.X + currentRoomObject.Width - 5;

                    // The span check is half-open: left edge >= start and right edge < end.
                    // Continuing the example, X 1850 with width 500 gives 1855..2345, which lies
                    // inside 1800..2400.
                    bool isAddObject = leftSideHoodObject >= startPosition && rightSideHoodObject < endPosition;

                    // if does not insert, check how much overlap and enough to add discharge object. save pops for near walls or even small wall
                    if (!isAddObject)
                    {
                        // >= and <= is wall length, there fore more I Check < and >=
                        double overLapPixels = 0;
                        if (leftSideHoodObject < endPosition)
                        {
                            // Overlap is the intersection length of the trimmed object and the
                            // span. Example: X 2200 with width 400 gives 2205..2595 against
                            // 1800..2400, so the overlap is 2400 - 2205 = 195.
                            overLapPixels = Math.Min(rightSideHoodObject, endPosition) - Math.Max(leftSideHoodObject, startPosition);
                        }

                        // More than half the object's width must overlap. In the example, 195 is
                        // not above 200, so the object is not placed on this item and the loop
                        // tries the next one.
                        if (overLapPixels > 0 && overLapPixels > currentRoomObject.Width / 2)
                        {
                            isAddObject = true;
                        }
                    }

                    if (isAddObject)
                    {
                        // The first accepting item wins; for non-corner objects the loop stops
                        // here.
                        rowObject.AddTopCabinet(idmObject);
                        existRowObject = true;

                        if (IsFullCabinetOrCornerCabinet(idmObject) == false)
                        {
                            break;
                        }

                        // if it is corner, load the second options to place a tbop cabinet

                        IDMKitchenRow connectedRow =  kitchenRow.ConnectedRows.Where(x => x != kitchenRow).FirstOrDefault();
                        if (connectedRow is null)
                        {
                            break;
                        }
                        // Finds the item in the partner row that holds this item's first bottom
                        // cabinet, which is the shared corner.
                        var IDMObj = rowObject.BottomCabintes.FirstOrDefault();
                        var rowWithBottomCorner = connectedRow.RowItems.Where(a => a.BottomCabintes.Contains(IDMObj)).FirstOrDefault();
                        if (rowWithBottomCorner is null)
                        {
                            break;
                        }
                        // The second argument set to true adds the top cabinet to the shared
                        // corner in the partner row as well.
                        rowWithBottomCorner.AddTopCabinet(idmObject, true);
                        break;
                    }
                }

                if (existRowObject == false)
                {
                    return false;
                }

            }
            else
            {
                return false;
            }

            // Only the first successful placement of a room object is recorded; later placements
            // of the same room object keep the earlier mapping.
            if (lstObjectsInTemplate.ContainsKey(currentRoomObject) == false)
            {
                lstObjectsInTemplate.Add(currentRoomObject, idmObject);
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the carcase shape number is exactly one of the strings "27", "20"
        /// or "18". A null object returns false, so the null-conditional callers in CreateTemplate
        /// can pass missing IDM data.
        /// </summary>
        private static bool IsFullCabinetOrCornerCabinet(IDMObject idmObj)
        {
            if (idmObj is null)
            {
                return false;
            }

            if (idmObj.CarcaseShapeNumber == "27")
            {
                return true;
            }
            if (idmObj.CarcaseShapeNumber == "20")
            {
                return true;
            }
            if (idmObj.CarcaseShapeNumber == "18")
            {
                return true;
            }


            return false;
        }
    }
}
