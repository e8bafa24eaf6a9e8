/*
 * Filters the current room's objects, murals and group objects down to what a given view should
 * show, hit-tests them against a point, and formats room measurements for display. Visibility has
 * two layers: a height test against the document's CeilingProjectionHeight, which differs for
 * floor and ceiling views, and a per-mode hidden list that IsHiddenRoomElement reads from the
 * document's PlanPageNodeSettings. The point queries build a visible list first and then drop
 * every entry whose shape does not contain the point. ProcessSurfaceAreas fills nine static
 * accumulators that the area, percent and "other areas" getters read, so it must run after the
 * room changes and before those getters are called; until then they return stale figures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.DraftElements;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.UI.Auxiliary
{
    public static class OutputShell
    {
        /// <summary>
        /// Work-mode categories, matched against AssociatedMode.WorkModeCategory with ==. Because
        /// the test is equality and not a bit mask, a value that combines several of these bits
        /// matches none of them.
        /// </summary>
        private const int ModeCategoryLayout = 8;
        private const int ModeCategoryScreens = 16;
        private const int ModeCategoryTile = 32;

        /// <summary>
        /// View modes, matched against AssociatedMode.ViewMode with == only, so each value selects
        /// exactly one branch in the hit-test methods.
        /// </summary>
        private const int ViewModePlain = 1;
        private const int ViewModeLeftWall = 2;
        private const int ViewModeRightWall = 4;
        private const int ViewModeSideWall = 8;
        private const int ViewModeCeil = 64;
        private const int ViewModeSideElevation = 8192;
        private const int ViewModeTile = 16384;

        /// <summary>
        /// Shared totals written only by ProcessSurfaceAreas. The getters divide them by 1e6 and
        /// label the result with the square-metre string, so they hold square millimetres. They are
        /// static, so they describe whichever room was current at the last ProcessSurfaceAreas
        /// call.
        /// </summary>
        private static double m_Room_WallPaintArea_M2;
        private static double m_Room_RoofPaintArea_M2;
        private static double m_Room_FloorTiledArea_M2;
        private static double m_Room_WallTiledArea_M2;
        private static double m_Room_ConstructionArea_M2;
        private static double m_Room_FloorTexturedArea_M2;
        private static double m_Room_WallTexturedArea_M2;
        private static double m_Room_FloorCeilArea_M2;
        private static double m_Room_FreeArea_M2;

        public static bool HideObjectsByViewHeight { get; set; }

        public static List<GroupObject> GetVisibleGroupsOnCeiling(Priteza.Datamodel.Architect.Room room)
        {
            return GetVisibleElementsOnCeilingInternal<Priteza.Datamodel.Architect.GroupObjects.GroupObject>(room, room.GroupObjects);
        }
        
        public static List<Mural> GetVisibleMuralsOnCeiling(Priteza.Datamodel.Architect.Room room)
        {
            return GetVisibleElementsOnCeilingInternal<Priteza.Datamodel.Architect.Murals.Mural>(room, room.Murals);
        }
        
        public static List<RoomObject> GetVisibleRoomObjectsOnCeiling(Priteza.Datamodel.Architect.Room room)
        {
            return GetVisibleElementsOnCeilingInternal(room, room.RoomObjects);
        }
        
        /// <summary>
        /// Ceiling-view filter shared by the three public ceiling methods. It reads the projection
        /// height once, then keeps each element that passes IsVisibleRoomElementOnCeiling,
        /// preserving input order. Unlike the floor variant it has no null check on room or
        /// room.Document, so callers must pass a room that belongs to a document.
        /// </summary>
        private static List<T> GetVisibleElementsOnCeilingInternal<T>(Priteza.Datamodel.Architect.Room room, List<T> objects) where T : RoomElement

        {
            double height = room.Document.CeilingProjectionHeight;
            List<T> visibleObjects = new List<T>();
            foreach (T obj in objects)
            {
                if (IsVisibleRoomElementOnCeiling(height, obj))
                    visibleObjects.Add(obj);
            }
            
            return visibleObjects;
        }

        /// <summary>
        /// An element shows on the ceiling plan if its top reaches the projection height and it is
        /// not hidden in the current DraftElementManager mode. For example, with mounting height
        /// 2000, height 300 and projection height 2400, the top is 2300 &lt; 2400 and the element
        /// is dropped; a top exactly at 2400 is kept.
        /// </summary>
        private static bool IsVisibleRoomElementOnCeiling(double projectionHeight, RoomElement roomElement)
        {
            if (roomElement == null)
                return false;

            // Set to true only for a room object whose sanitary type has a non-empty technical
            // symbol path and EnabledDimensionsOnCeiling switched on. Such objects skip the height
            // test below, so they appear on the ceiling plan whatever their mounting height.
            bool isToiletPaper = false;
            if (roomElement is RoomObject roomObject)
            {
                SanitaryObjectType sanitaryType = roomObject.SanitaryObject?.GetObjectType();
                
                if (sanitaryType != null)
                {
                    // Having a symbol path is not enough on its own. The flag is overwritten with
                    // EnabledDimensionsOnCeiling, so both conditions must hold.
                    isToiletPaper = !string.IsNullOrEmpty(Priteza.Framework.DraftElements.TechnicalSymbolsSettingsHelper.Instance.GetSymbolPath(sanitaryType.ObjectTypeID));
                    if (isToiletPaper)
                        isToiletPaper = sanitaryType.EnabledDimensionsOnCeiling;
                }
            }

            if (!isToiletPaper && roomElement.GlobalMountingHeight + roomElement.Height < projectionHeight)
                return false;

            // The hidden check uses the mode reported by DraftElementManager at call time, not a
            // mode passed in by the caller.
            AssociatedMode mode = DraftElementManager.GetAssociatedMode();
            
            return !IsHiddenRoomElement(roomElement, mode);
        }
        
        public static List<RoomObject> GetVisibleRoomObjectsOnFloor(Priteza.Datamodel.Architect.Room room)
        {
            return GetVisibleRoomElementsOnFloor<Priteza.Datamodel.Architect.RoomObject>(room, room.RoomObjects, Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode());
        }
        
        public static List<RoomObject> GetVisibleRoomObjectsOnFloor(Priteza.Datamodel.Architect.Room room, Priteza.Datamodel.DraftElements.AssociatedMode mode)
        {
            return GetVisibleRoomElementsOnFloor(room, room.RoomObjects, mode);
        }
        
        public static List<Mural> GetVisibleMuralsOnFloor(Priteza.Datamodel.Architect.Room room)
        {
            return GetVisibleRoomElementsOnFloor(room, room.Murals, Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode());
        }
        
        public static List<Mural> GetVisibleMuralsOnFloor(Priteza.Datamodel.Architect.Room room, Priteza.Datamodel.DraftElements.AssociatedMode mode)
        {
            return GetVisibleRoomElementsOnFloor(room, room.Murals, mode);
        }
        
        public static List<GroupObject> GetVisibleGroupsOnFloor(Priteza.Datamodel.Architect.Room room, Priteza.Datamodel.DraftElements.AssociatedMode mode)
        {
            return GetVisibleRoomElementsOnFloor(room, room.GroupObjects, mode);
        }
        
        /// <summary>
        /// Floor-view filter behind the public floor overloads. A null room or a room without a
        /// document gives an empty list instead of throwing. Otherwise each element is tested
        /// against the document's CeilingProjectionHeight under the given mode.
        /// </summary>
        private static List<T> GetVisibleRoomElementsOnFloor<T>(Priteza.Datamodel.Architect.Room room, List<T> objects, Priteza.Datamodel.DraftElements.AssociatedMode mode) where T : RoomElement

        {
            if (room?.Document == null)
                return new List<T>();
            
            double height = room.Document.CeilingProjectionHeight;
            List<T> visibleObjects = new List<T>();
            foreach (T obj in objects)
            {
                if (AreRoomElementOnFloorVisible(height, obj, mode))
                    visibleObjects.Add(obj);
            }
            
            return visibleObjects;
        }

        /// <summary>
        /// A null mode, or a work category other than layout, screens or tile, skips the height
        /// test, so only the hidden list decides. In those three categories an element mounted
        /// above the projection height is dropped. The one exception is a RoofCornerMural in layout
        /// mode. For example, with projection height 2400, a cabinet mounted at 2500 disappears
        /// from the tile plan, while a roof-corner mural at 2500 stays on the layout plan.
        /// </summary>
        private static bool AreRoomElementOnFloorVisible(double projectionHeight, RoomElement roomElement, AssociatedMode mode)
        {
            if (roomElement == null)
                return false;

            if (mode != null && IsLayoutScreensOrTileMode(mode.WorkModeCategory))
            {
                if (roomElement.GlobalMountingHeight > projectionHeight)
                {
                    // The exception needs both conditions. A RoofCornerMural in screens or tile
                    // mode is still removed when it is mounted above the projection height.
                    if (!(mode.WorkModeCategory == ModeCategoryLayout && roomElement is RoofCornerMural))
                        return false;
                }
            }

            return !IsHiddenRoomElement(roomElement, mode);
        }
        /// <summary>
        /// Equivalent to checking membership in {8, 16, 32} through the named constants; any other
        /// category returns false.
        /// </summary>
        private static bool IsLayoutScreensOrTileMode(int workModeCategory)
        {
            if (workModeCategory == ModeCategoryLayout)
                return true;
            if (workModeCategory == ModeCategoryScreens)
                return true;
            return workModeCategory == ModeCategoryTile;
        }
        /// <summary>
        /// Region-floor selection is a pure height test. It applies no hidden-list check, and the
        /// boundary is inclusive: an object mounted exactly at the projection height is kept. An
        /// object can appear both here and in the region-ceiling list when its mounting height is
        /// at or below the projection height and its top is at or above it.
        /// </summary>
        public static List<Priteza.Datamodel.Architect.RoomObject> GetVisibleRoomObjectsOnRegionFloor(Priteza.Datamodel.Architect.Room room)
        {
            List<Priteza.Datamodel.Architect.RoomObject> result = new List<Priteza.Datamodel.Architect.RoomObject>();
            
            if (room == null)
                return result;

            // The predicate reads room.Document on every element, so the room must belong to a
            // document.
            result.AddRange(room.RoomObjects.Where(a => a.GlobalMountingHeight <= room.Document.CeilingProjectionHeight));

            return result;
        }
        
	    /// <summary>
	    /// Keeps objects whose top (mounting height plus height) reaches or passes the projection
	    /// height. With projection 2400, an object at 2200 with height 200 has its top at 2400 and
	    /// is kept.
	    /// </summary>
	    public static List<Priteza.Datamodel.Architect.RoomObject> GetVisibleRoomObjectsOnRegionCeiling(Priteza.Datamodel.Architect.Room room)
        {
            List<Priteza.Datamodel.Architect.RoomObject> result = new List<Priteza.Datamodel.Architect.RoomObject>();
            
            if (room == null)
                return result;

            result.AddRange(room.RoomObjects.Where(a => a.GlobalMountingHeight + a.Height >= room.Document.CeilingProjectionHeight));
            
            return result;
        }

        public static List<RoomObject> GetVisibleRoomObjects(Priteza.Datamodel.Architect.Room room, Priteza.Datamodel.DraftElements.AssociatedMode mode)
        {
            return GetVisibleRoomElements(room.RoomObjects, mode);
        }

        public static List<Mural> GetVisibleMurals(Priteza.Datamodel.Architect.Room room)
        {
            return GetVisibleRoomElements(room.Murals, Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode());
        }

        /// <summary>
        /// Returns a new list of the elements that are not on the hidden list for the given mode.
        /// Input order is kept, and a null mode keeps every element because IsHiddenRoomElement
        /// returns false for it.
        /// </summary>
        public static List<T> GetVisibleRoomElements<T>(List<T> elements, AssociatedMode mode) where T : RoomElement
        {
            return elements.Where(a => !IsHiddenRoomElement(a, mode)).ToList();
        }

        public static List<MuralOnFace> GetVisibleMuralsOnFace(List<MuralOnFace> objects)
        {
            return GetVisibleMuralsOnFace(objects, DraftElementManager.GetAssociatedMode());
        }
        
        /// <summary>
        /// The MuralOnFace, MuralOnFaceEx and MuralProjectionOnFace list overloads share one shape:
        /// each face entry is judged by the hidden state of its Mural.
        /// </summary>
        public static List<MuralOnFace> GetVisibleMuralsOnFace(List<MuralOnFace> objects, AssociatedMode mode)
        {
            // With a null mode the caller's own list object comes back, not a new list, so changes
            // to the result also change the input.
            if (mode == null)
                return objects;
            
            List<MuralOnFace> result = new List<MuralOnFace>();
            foreach (MuralOnFace obj in objects)
            {
                if (IsHiddenRoomElement(obj.Mural, mode))
                    continue;
                
                result.Add(obj);
            }

            return result;
        }
        
        public static List<MuralOnFaceEx> GetVisibleMuralsOnFaceEx(List<MuralOnFaceEx> objects)
        {
            return GetVisibleMuralsOnFaceEx(objects, DraftElementManager.GetAssociatedMode());
        }
        
        public static List<MuralOnFaceEx> GetVisibleMuralsOnFaceEx(List<MuralOnFaceEx> objects, AssociatedMode mode)
        {
            if (mode == null)
                return objects;
            
            List<MuralOnFaceEx> result = new List<MuralOnFaceEx>();
            foreach (MuralOnFaceEx obj in objects)
            {
                if (IsHiddenRoomElement(obj.Mural, mode))
                    continue;
                
                result.Add(obj);
            }

            return result;
        }
        
        public static List<MuralProjectionOnFace> GetVisibleMuralProjectionsOnFace(List<MuralProjectionOnFace> objects)
        {
            return GetVisibleMuralProjectionsOnFace(objects, DraftElementManager.GetAssociatedMode());
        }
        
        public static List<MuralProjectionOnFace> GetVisibleMuralProjectionsOnFace(List<MuralProjectionOnFace> objects, AssociatedMode mode)
        {
            if (mode == null)
                return objects;
            
            List<MuralProjectionOnFace> result = new List<MuralProjectionOnFace>();
            foreach (MuralProjectionOnFace obj in objects)
            {
                if (IsHiddenRoomElement(obj.Mural, mode))
                    continue;

                result.Add(obj);
            }

            return result;
        }

	    /// <summary>
	    /// The data-based overloads from here on share one pattern. A null view or data object
	    /// makes the null-conditional chain yield null, which is turned into an empty list. A null
	    /// mode hides nothing.
	    /// </summary>
	    public static List<MuralProjectionOnFace> GetVisibleMuralProjectionsOnFace(SideElevationViewData data, AssociatedMode mode)
        {
            var result = data?.MuralProjectionsOnFace
                .Where(a => !IsHiddenRoomElement(a.Mural, mode)).ToList();

            return result ?? new List<MuralProjectionOnFace>();
        }

        public static List<RoomObjectOnFace> GetVisibleRoomObjectsOnFace(BaseFaceView view, AssociatedMode mode)
        {
            List<RoomObjectOnFace> result = view?.RoomObjectsOnFace
                .Where(a => !IsHiddenRoomElement(a.RoomObject, mode))
                .ToList();

            return result ?? new List<RoomObjectOnFace>();
        }

        public static List<RoomObjectOnFace> GetVisibleRoomObjectsOnFace(FaceViewData data, AssociatedMode mode)
        {
            List<RoomObjectOnFace> result = data?.RoomObjectsOnFace.Values
                .Where(a => !IsHiddenRoomElement(a.RoomObject, mode))
                .ToList();

            return result ?? new List<RoomObjectOnFace>();
        }

        public static List<MuralOnFace> GetVisibleMuralsOnFace(FaceViewData data, AssociatedMode mode)
        {
            List<MuralOnFace> result = data?.MuralsOnFace.Values
                .Where(a => !IsHiddenRoomElement(a.Mural, mode))
                .ToList();

            return result ?? new List<MuralOnFace>();
        }
        public static List<MuralOnFaceEx> GetVisibleMuralsOnFaceEx(FaceViewData data, AssociatedMode mode)
        {
            List<MuralOnFaceEx> result = data?.MuralsOnFaceEx.Values
                .Where(a => !IsHiddenRoomElement(a.Mural, mode))
                .ToList();

            return result ?? new List<MuralOnFaceEx>();
        }
        public static List<RoomObjectOnFace> GetVisibleRoomObjectsOnFace(FaceRegionViewData data, AssociatedMode mode)
        {
            List<RoomObjectOnFace> result = data?.RoomObjectsOnFace
                .Where(a => !IsHiddenRoomElement(a.RoomObject, mode))
                .ToList();

            return result ?? new List<RoomObjectOnFace>();
        }

        public static List<RoomObjectOnFace> GetVisibleRoomObjectsOnFace(List<RoomObjectOnFace> objects)
        {
            return GetVisibleRoomObjectsOnFace(objects, DraftElementManager.GetAssociatedMode());
        }
        
        /// <summary>
        /// Besides removing hidden objects, in tile view mode this reorders the result. A sanitary
        /// object counts as a tub, sink or bath when its type has EnabledTechnicalWallDimensions,
        /// or when RoomFaceShell reports visible connection points for it. Every such object is
        /// moved after all other objects, keeping its relative order. Outside tile view mode the
        /// visible objects keep their input order.
        /// </summary>
        public static List<RoomObjectOnFace> GetVisibleRoomObjectsOnFace(List<RoomObjectOnFace> objects, AssociatedMode mode)
        {
            // As with the mural overloads, a null mode returns the input list itself, so neither
            // filtering nor reordering takes place.
            if (mode == null)
                return objects;
            
            List<RoomObjectOnFace> result = new List<RoomObjectOnFace>();
            List<RoomObjectOnFace> tubsOrSinks = new List<RoomObjectOnFace>();
            bool isTileModeEnabled = mode.ViewMode == ViewModeTile;
            foreach (RoomObjectOnFace obj in objects)
            {
                if (IsHiddenRoomElement(obj.RoomObject, mode))
                    continue;
                
                // Objects without a sanitary part, and every object when the view is not tile
                // mode, go straight into the main result.
                if (!isTileModeEnabled || obj.RoomObject.SanitaryObject == null)
                {
                    result.Add(obj);
                    continue;
                }
                
                RoomObjectOnFace tubOrSinkOrBath = null;
                ISanitary sanitary = obj.RoomObject.SanitaryObject;
                // GetObjectType is called without a null check here, so a sanitary object must
                // always report a type.
                if (sanitary.GetObjectType().EnabledTechnicalWallDimensions)
                {
                    tubOrSinkOrBath = obj;
                }
                else
                {
                    #region Рассчет положения подключений для всех объектов, где данная функция отключена
                    // The descriptions of all sanitary types that have technical wall dimensions
                    // switched off are gathered again for every object reached here. They are
                    // passed as the list of registered types for the connection-point lookup.
                    List<string> registeredObjects = new List<string>();
                    var category = SanitaryObjectTypeManager.Instance.GetSubcategory(SanitarySubCategoryTypes.AllSanitary);
                    foreach (SanitaryObjectType type in category.ObjectTypes)
                    {
                        if (!type.EnabledTechnicalWallDimensions)
                            registeredObjects.Add(type.Description);
                    }
                    
                    // A null or empty point list leaves tubOrSinkOrBath null, so the object stays
                    // among the ordinary results.
                    List<SanitaryConnectionPoint> points = RoomFaceShell.GetVisibleSanitaryObjectConnectionPoints(obj.RoomObject, registeredObjects);
                    if (points != null && points.Count > 0)
                        tubOrSinkOrBath = obj;
                    #endregion
                }
                
                if (tubOrSinkOrBath != null)
                    tubsOrSinks.Add(tubOrSinkOrBath);
                else
                    result.Add(obj);
            }

            // Appending after the loop is what places the tub, sink and bath entries behind all
            // other visible objects.
            result.AddRange(tubsOrSinks);
            return result;
        }

        /// <summary>
        /// Returns true on the first point whose type is hot water in, cold water in or water out.
        /// A null list or a list with only other connection types returns false.
        /// </summary>
        public static bool HasWaterConnectionPoint(List<SanitaryConnectionPoint> points)
        {
            if (points == null)
                return false;

            foreach (SanitaryConnectionPoint point in points)
            {
                if (point.ConnectionType == ConnectionPointTypes.WaterHotIn ||
                    point.ConnectionType == ConnectionPointTypes.WaterColdIn ||
                    point.ConnectionType == ConnectionPointTypes.WaterOut)
                    return true;
            }

            return false;
        }

        public static List<RoomObjectOnFace> GetVisibleRoomObjectsInElevation(SideElevationView view, AssociatedMode mode)
        {
            List<RoomObjectOnFace> result = view?.RoomObjectsOnFace
                .Where(a => !IsHiddenRoomElement(a.RoomObject, mode))
                .ToList();

            return result ?? new List<RoomObjectOnFace>();
        }

	    public static List<MuralProjectionOnFace> GetVisibleMuralsInElevation(SideElevationViewData data, AssociatedMode mode)
        {
            List<MuralProjectionOnFace> result = data?.MuralProjectionsOnFace
                .Where(a => !IsHiddenRoomElement(a.Mural, mode))
                .ToList();

            return result ?? new List<MuralProjectionOnFace>();
        }

        public static List<RoomObjectOnFace> GetVisibleRoomObjectsInElevation(SideElevationViewData data, AssociatedMode mode)
        {
            List<RoomObjectOnFace> result = data?.RoomObjectsOnFace
                .Where(a => !IsHiddenRoomElement(a.RoomObject, mode))
                .ToList();
            
            return result ?? new List<RoomObjectOnFace>();
        }

        /// <summary>
        /// An element is hidden only when a non-null mode has an entry in the document's
        /// PlanPageNodeSettings and that entry's HiddenRoomElements list contains the element. A
        /// missing room, document, settings map, mode entry or list each mean "not hidden".
        /// roomElement itself must be non-null, because its Room is read without a guard.
        /// </summary>
        public static bool IsHiddenRoomElement(RoomElement roomElement, AssociatedMode mode)
        {
            if (mode == null)
                return false;

            var settings = roomElement.Room?.Document?.PlanPageNodeSettings;
            if (settings == null)
                return false;

            List<RoomElement> hiddenRoomElements = null;

            // Both the key and a non-null value are checked, because a key mapped to null would
            // otherwise throw when HiddenRoomElements is read.
            if (settings.ContainsKey(mode) && settings[mode] != null)
                hiddenRoomElements = settings[mode].HiddenRoomElements;
            
            if (hiddenRoomElements != null && hiddenRoomElements.Contains(roomElement))
                return true;
            
            return false;
        }

        public static List<RoomElement> GetHiddenRoomElements()
        {
            return GetHiddenRoomElements(Get.CurRoom, DraftElementManager.GetAssociatedMode());
        }

        /// <summary>
        /// Returns null, not an empty list, when the room or mode is null or the mode has no
        /// settings entry, so callers must handle null. Unlike IsHiddenRoomElement it reads
        /// room.Document without a null check, and it does not guard against a null settings value.
        /// </summary>
        public static List<RoomElement> GetHiddenRoomElements(Room room, AssociatedMode mode)
        {
            if (room == null || mode == null)
                return null;

            Dictionary<AssociatedMode, PlanPageNodeSettings> settings = room.Document.PlanPageNodeSettings;
            // ContainsKey on a dictionary keyed by AssociatedMode depends on how that type defines
            // equality and hashing.
            if (!settings.ContainsKey(mode))
                return null;
            
            return settings[mode].HiddenRoomElements;
        }

	    /// <summary>
	    /// Point hit-test for plan views. In plain view it collects the floor objects and, except
	    /// in the tile category, the floor murals. In ceiling view it does the same with ceiling
	    /// objects and murals. Any other view mode yields an empty list. associatedMode must be
	    /// non-null, because its ViewMode is read directly.
	    /// </summary>
	    public static List<RoomElement> GetVisibleRoomElements(AssociatedMode associatedMode, Point2D p)
        {
            var visibleRoomElements = new List<RoomElement>();

            Room room = Get.CurRoom;
            if (room == null)
                return visibleRoomElements;
            
            // The floor branch passes associatedMode to its helpers, while the ceiling helpers
            // take the mode from DraftElementManager themselves.
            if (associatedMode.ViewMode == ViewModePlain)
            {
                visibleRoomElements.AddRange(GetVisibleRoomObjectsOnFloor(room, associatedMode));
                
                if (associatedMode.WorkModeCategory != ModeCategoryTile)
                    visibleRoomElements.AddRange(GetVisibleMuralsOnFloor(room, associatedMode));
            }
            else if (associatedMode.ViewMode == ViewModeCeil)
            {
                visibleRoomElements.AddRange(GetVisibleRoomObjectsOnCeiling(room));

                if (associatedMode.WorkModeCategory != ModeCategoryTile)
                    visibleRoomElements.AddRange(GetVisibleMuralsOnCeiling(room));
            }
            
            if (visibleRoomElements.Count > 0)
            {
                // Walking backwards lets RemoveAt run inside the loop without skipping the entry
                // that shifts into the removed slot. The test uses each element's ground footprint
                // from GetShapeOnGround.
                for (int i = visibleRoomElements.Count - 1; i >= 0; i--)
                {
                    if (!visibleRoomElements[i].GetShapeOnGround().Contains(p))
                        visibleRoomElements.RemoveAt(i);
                }
            }

            return visibleRoomElements;
        }
        
        /// <summary>
        /// In the tile category with a left, right or side wall view, this returns the visible room
        /// objects whose ShapeOnFace contains p. If data is not a FaceRegionViewData, the as-cast
        /// gives null and the overload returns an empty list, so nothing is hit. mode must be
        /// non-null.
        /// </summary>
        public static List<RoomObjectOnFace> GetVisibleRoomElementsInTileMode(DataRepresentation data, AssociatedMode mode, Point2D p)
        {
            var visibleRoomElements = new List<RoomObjectOnFace>();

            if (mode.WorkModeCategory == ModeCategoryTile)
            {
                switch (mode.ViewMode)
                {
                    case ViewModeLeftWall:
                    case ViewModeRightWall:
                    case ViewModeSideWall:
                        visibleRoomElements.AddRange(GetVisibleRoomObjectsOnFace(data as FaceRegionViewData, mode));
                        break;
                }
            }
            
            // The reverse-index removal here and in the two methods below works for the same
            // reason as in the plan-view hit-test.
            for (int i = visibleRoomElements.Count - 1; i >= 0; i--)
            {
                if (!visibleRoomElements[i].ShapeOnFace.Contains(p))
                    visibleRoomElements.RemoveAt(i);
            }
 
            return visibleRoomElements;
        }

	    /// <summary>
	    /// Only the side elevation view mode fills the two lists. In any other mode both out lists
	    /// come back empty but non-null. If data is not a SideElevationViewData, both helper calls
	    /// return empty lists.
	    /// </summary>
	    public static void GetVisibleRoomElementsOnElevation(DataRepresentation data, Point2D p, out List<RoomObjectOnFace> roomObjectsOnFace, out List<MuralProjectionOnFace> muralProjectionsOnFace)
        {
            roomObjectsOnFace = new List<RoomObjectOnFace>();
            muralProjectionsOnFace = new List<MuralProjectionOnFace>();
            AssociatedMode mode = DraftElementManager.GetAssociatedMode();
            if (mode.ViewMode == ViewModeSideElevation)
            {
                SideElevationViewData sideElevationData = data as SideElevationViewData;
                roomObjectsOnFace.AddRange(GetVisibleRoomObjectsInElevation(sideElevationData, mode));
                muralProjectionsOnFace.AddRange(GetVisibleMuralsInElevation(sideElevationData, mode));
            }

            for (int i = roomObjectsOnFace.Count - 1; i >= 0; i--)
                if (!roomObjectsOnFace[i].ShapeOnFace.Contains(p)) roomObjectsOnFace.RemoveAt(i);
            
            for (int i = muralProjectionsOnFace.Count - 1; i >= 0; i--)
                if (!muralProjectionsOnFace[i].ShapeOnFace.Contains(p)) muralProjectionsOnFace.RemoveAt(i);
        }
        
        /// <summary>
        /// In the tile category, hits come from the tile-mode query, which replaces
        /// roomObjectsOnFace with its own list and leaves both mural lists empty. For left and
        /// right wall views outside tile mode, all three lists are filled from FaceViewData. Room
        /// objects are tested against ShapeOnFace, and murals against ShapeOnPlane.
        /// </summary>
        public static void GetVisibleRoomElementsOnFace(DataRepresentation data, Point2D p, out List<RoomObjectOnFace> roomObjectsOnFace, out List<MuralOnFace> muralsOnFace, out List<MuralOnFaceEx> muralsOnFaceEx)
        {
            roomObjectsOnFace = new List<RoomObjectOnFace>();
            muralsOnFace = new List<MuralOnFace>();
            muralsOnFaceEx = new List<MuralOnFaceEx>();
            
            AssociatedMode mode = DraftElementManager.GetAssociatedMode();
            // The tile-category branch comes first, so a tile-mode wall view never reaches the
            // FaceViewData branch, even when the view mode is left or right wall.
            if (mode.WorkModeCategory == ModeCategoryTile)
            {
                roomObjectsOnFace = GetVisibleRoomElementsInTileMode(data, mode, p);
            }
            else if (mode.ViewMode == ViewModeLeftWall || mode.ViewMode == ViewModeRightWall)
            {
                FaceViewData faceData = data as FaceViewData;
                roomObjectsOnFace.AddRange(GetVisibleRoomObjectsOnFace(faceData, mode));
                muralsOnFace.AddRange(GetVisibleMuralsOnFace(faceData, mode));
                muralsOnFaceEx.AddRange(GetVisibleMuralsOnFaceEx(faceData, mode));
            }

            for (int i = roomObjectsOnFace.Count - 1; i >= 0; i--)
                if (!roomObjectsOnFace[i].ShapeOnFace.Contains(p)) roomObjectsOnFace.RemoveAt(i);
            
            for (int i = muralsOnFace.Count - 1; i >= 0; i--)
                if (!muralsOnFace[i].ShapeOnPlane.Contains(p)) muralsOnFace.RemoveAt(i);
            
            for (int i = muralsOnFaceEx.Count - 1; i >= 0; i--)
                if (!muralsOnFaceEx[i].ShapeOnPlane.Contains(p)) muralsOnFaceEx.RemoveAt(i);
        }

        /// <summary>
        /// Same plain and ceiling branching and reverse-index hit-test as
        /// GetVisibleRoomElements(AssociatedMode, Point2D), but limited to room objects, so murals
        /// are never collected.
        /// </summary>
        public static List<RoomObject> GetVisibleRoomObjects(AssociatedMode associatedMode, Point2D p)
        {
            var visibleRoomObjects = new List<RoomObject>();

            Room room = Get.CurRoom;
            if (room == null)
                return visibleRoomObjects;
            
            if (associatedMode.ViewMode == ViewModePlain)
            {
                visibleRoomObjects.AddRange(GetVisibleRoomObjectsOnFloor(room, associatedMode));
            }
            else if (associatedMode.ViewMode == ViewModeCeil)
            {
                visibleRoomObjects.AddRange(GetVisibleRoomObjectsOnCeiling(room));
            }
            
            if (visibleRoomObjects.Count > 0)
            {
                for (int i = visibleRoomObjects.Count - 1; i >= 0; i--)
                {
                    if (!visibleRoomObjects[i].GetShapeOnGround().Contains(p))
                        visibleRoomObjects.RemoveAt(i);
                }
            }

            return visibleRoomObjects;
        }

        /// <summary>
        /// The floor main region's area divided by 1e6 gives square metres from square millimetres.
        /// With no current room, the null-conditional chain returns null.
        /// </summary>
        public static double? GetRoomArea()
        {
            return Get.CurRoom?.Floor.Surface.MainRegion.Area.CalculateArea() / 1e6;
        }
        
        /// <summary>
        /// The numeric getters from here on return null, and the string getters return "---", when
        /// no room is current. Imperial areas are rounded to two decimals through decimal.Round.
        /// Metric values use the "F" format, whose digit count comes from the current culture.
        /// </summary>
        public static string GetRoomAreaString()
        {
            if (Get.CurRoom == null)
                return "---";

            double res = GetRoomArea().Value;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return decimal.Round((decimal)Unit.ConvertSquareMeterToSquareFoot(res), 2) + " " + FrameworkStrings.SHORT_SQUARE_FOOT;

            return res.ToString("F") + " " + FrameworkStrings.SHORT_SQUARE_METRE;
        }
        
        /// <summary>
        /// Perimeter divided by 1e3 gives metres, so Room.Perimeter is in millimetres. The imperial
        /// string for this value converts to feet and prints it without rounding or a unit label.
        /// </summary>
        public static double? GetRoomOutline()
        {
            if (Get.CurRoom == null)
                return null;
            
            return Get.CurRoom.Perimeter / 1e3;
        }
        
        public static string GetRoomOutlineString()
        {
            if (Get.CurRoom == null)
                return "---";

            double outline = GetRoomOutline().Value;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return Unit.ConvertMeterToFoot(outline).ToString();

            return outline.ToString("F") + " " + FrameworkStrings.UNIT_M;
        }

        /// <summary>
        /// Multiplies the full floor area by the current level height, then subtracts a triangular
        /// prism for each wall face whose roof bevel is available. Each prism is wall length ×
        /// bevel depth × (level height − bevel mounting height) / 2. For example, a 4000 mm wall
        /// with a 600 mm bevel starting at 1500 in a 2700 level removes 4000 × 600 × 1200 / 2 =
        /// 1.44e9 mm³, which is 1.44 m³. The result stays in cubic millimetres, and only the string
        /// getter divides by 1e9.
        /// </summary>
        public static double? GetRoomVolume()
        {
            if (Get.CurRoom == null)
                return null;
            
            // FullArea is used here where GetRoomArea uses Area, so the two figures can differ for
            // the same floor.
            double roomVolume = Get.CurRoom.Floor.Surface.MainRegion.FullArea.CalculateArea() * Get.CurLevel.Height;
            
            foreach (ConstructionFace cf in Get.CurRoom.WallFaces)
            {
                // The cast assumes every entry in WallFaces is a WallFace; any other
                // ConstructionFace would throw InvalidCastException.
                RoofBevel bevel = ((WallFace)cf).Wall.RoofBevel;
                if (!bevel.IsAvailable)
                    continue;
                
                double wallLength = bevel.Wall.Length;
                // The bevel's own wall and that wall's level supply the length and height, not
                // Get.CurLevel.
                double bevelVolume = wallLength * (bevel.Depth * (bevel.Wall.Level.Height - bevel.MountingHeight) / 2.0);
                
                roomVolume -= bevelVolume;
            }
            
            return roomVolume;
        }

        public static string GetRoomVolumeString()
        {
            if (Get.CurRoom == null)
                return "---";

            // Here, and only for volume, the division by 1e9 happens in the string getter, because
            // GetRoomVolume returns cubic millimetres.
            double roomVolume = GetRoomVolume().Value;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
            {
                double val = (double)(
                    decimal.Round((decimal)Unit.ConvertCubicMeterToCubicFoot(roomVolume / 1e9), 2));
                return val + " " + FrameworkStrings.SHORT_QUBIC_FOOT;
            }

            return (roomVolume / 1e9).ToString("F") + " " + FrameworkStrings.SHORT_QUBIC_METRE;
        }

        public static double? GetRoomHeight()
        {
            if (Get.CurRoom == null)
                return null;
            
            return Get.CurLevel.Height / 1e3;
        }

        public static string GetRoomHeightString()
        {
            if (Get.CurRoom == null)
                return "---";

            double outline = GetRoomHeight().Value;    
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return Unit.ConvertMeterToFoot(outline).ToString();

            return outline.ToString("F") + " " + FrameworkStrings.UNIT_M;
        }
        
        /// <summary>
        /// A roof area of exactly zero is reported as null, and as "---" by the string getter, so a
        /// room with no roof surfaces shows no figure instead of 0.
        /// </summary>
        public static double? GetRoofArea()
        {
            if (Get.CurRoom == null)
                return null;
            
            if (m_Room_RoofPaintArea_M2 == 0)
                return null;
            
            return m_Room_RoofPaintArea_M2 / 1e6;
        }

        public static string GetRoofAreaString()
        {
            if (Get.CurRoom == null)
                return "---";

            if (m_Room_RoofPaintArea_M2 == 0)
                return "---";
            
            double res = GetRoofArea().Value;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return (double)decimal.Round((decimal)Unit.ConvertSquareMeterToSquareFoot(res), 2) + " " + FrameworkStrings.SHORT_SQUARE_FOOT;

            return res.ToString("F") + " " + FrameworkStrings.SHORT_SQUARE_METRE;
        }
        
        /// <summary>
        /// Floor area excluding connection regions, with false as the flag. ProcessSurfaceAreas
        /// passes true to the same call when it sums wall and roof areas.
        /// </summary>
        public static double? GetFloorArea()
        {
            if (Get.CurRoom == null)
                return null;
            
            return Get.CurRoom.Floor.Surface.CalculateAreaWithoutConnectionRegions(false) / 1e6;
        }

        public static string GetFloorAreaString()
        {
            if (Get.CurRoom == null)
                return "---";

            double res = GetFloorArea().Value;            
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return (double)decimal.Round((decimal)Unit.ConvertSquareMeterToSquareFoot(res), 2) + " " + FrameworkStrings.SHORT_SQUARE_FOOT;

            return res.ToString("F") + " " + FrameworkStrings.SHORT_SQUARE_METRE;
        }
        
        /// <summary>
        /// Builds the floor outline without the connection openings. It clones the main region's
        /// area, so the surface itself is not changed, then subtracts every connection region
        /// except those belonging to room objects. The lengths of the lines taken from the
        /// resulting shape are summed, and the total is divided by 1e3 to give metres.
        /// </summary>
        public static double? GetFloorOutline()
        {
            if (Get.CurRoom == null)
                return null;
            
            double res = 0;

            Area floorNoSock = Get.CurRoom.Floor.Surface.MainRegion.Area.Clone();
            
            foreach (Region reg in Get.CurRoom.Floor.Surface.MainRegion.Connections)
            {
                // Room-object connection regions are left in the shape, so their edges are not
                // added to the outline length.
                if (reg is RoomObjectConnectionRegion)
                    continue;
                
                floorNoSock.Subtract(reg.Area);
            }

            foreach (Line2D line in ShapeTools.CreateLinesFromShape(floorNoSock, null, 1d))
                res += line.GetP1().Distance(line.GetP2());

            res /= 1e3;
            
            return res;
        }

        public static string GetFloorOutlineString()
        {
            if (Get.CurRoom == null)
                return "---";

            double res = GetFloorOutline().Value;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return Unit.ConvertMeterToFoot(res).ToString();

            return res.ToString("F") + " " + FrameworkStrings.UNIT_M;
        }

        public static double? GetCeilArea()
        {
            if (Get.CurRoom == null)
                return null;
            
            return Get.CurRoom.Ceil.Surface.CalculateAreaWithoutConnectionRegions(false) / 1e6;
        }

        public static string GetCeilAreaString()
        {
            if (Get.CurRoom == null)
                return "---";

            double res = GetCeilArea().Value;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return (double)decimal.Round((decimal)Unit.ConvertSquareMeterToSquareFoot(res), 2) + " " + FrameworkStrings.SHORT_SQUARE_FOOT;

            return res.ToString("F") + " " + FrameworkStrings.SHORT_SQUARE_METRE;
        }

        /// <summary>
        /// Unlike the roof and tiled getters, a zero wall total returns 0 here rather than null.
        /// </summary>
        public static double? GetWallTotalArea()
        {
            if (Get.CurRoom == null)
                return null;
            
            return m_Room_WallPaintArea_M2 / 1e6;
        }

        public static string GetWallTotalAreaString()
        {
            if (Get.CurRoom == null)
                return "---";

            double res = GetWallTotalArea().Value;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return (double)decimal.Round((decimal)Unit.ConvertSquareMeterToSquareFoot(res), 2) + " " + FrameworkStrings.SHORT_SQUARE_FOOT;

            return res.ToString("F") + " " + FrameworkStrings.SHORT_SQUARE_METRE;
        }

        /// <summary>
        /// Three slash-separated figures in this order: tiled area on FreeIn, ObjectOut or
        /// roof-corner surfaces; textured area on those same surfaces; and area of regions that are
        /// neither tiled nor textured. In imperial units each figure is rounded to two decimals.
        /// </summary>
        public static string GetOtherAreas()
        {
            if (Get.CurRoom == null)
                return "---";

            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
            {
                double res = (double)decimal.Round((decimal) Unit.ConvertSquareMeterToSquareFoot(m_Room_ConstructionArea_M2 / 1e6), 2);
                double res2 = (double)decimal.Round((decimal) Unit.ConvertSquareMeterToSquareFoot(m_Room_FloorCeilArea_M2 / 1e6), 2);
                double res3 = (double)decimal.Round((decimal) Unit.ConvertSquareMeterToSquareFoot(m_Room_FreeArea_M2 / 1e6), 2);
                
                return res + "/" + res2 + "/" + res3;
            }

            return (m_Room_ConstructionArea_M2 / 1e6).ToString("F") + "/" + (m_Room_FloorCeilArea_M2 / 1e6).ToString("F") + "/" + (m_Room_FreeArea_M2 / 1e6).ToString("F");
        }

        #region EdU (1й раз. устройства - ревизии) отделочные компоненты

        /// <summary>
        /// Caps the tiled floor total at the floor area without connection regions and writes the
        /// capped value back into the shared field. Later reads, including the floor percent, see
        /// the capped figure once this method has run.
        /// </summary>
        public static double? GetFloorTiledArea()
        {
            if (Get.CurRoom == null)
                return null;
            
            if (m_Room_FloorTiledArea_M2 == 0)
                return null;

            double floorNoSockets = Get.CurRoom.Floor.Surface.CalculateAreaWithoutConnectionRegions(false);
            if (m_Room_FloorTiledArea_M2 > floorNoSockets)
                m_Room_FloorTiledArea_M2 = floorNoSockets;

            return m_Room_FloorTiledArea_M2 / 1e6;
        }

        public static string GetFloorTiledAreaString()
        {
            if (Get.CurRoom == null)
                return "---";

            if (m_Room_FloorTiledArea_M2 == 0)
                return "---";

            double res = GetFloorTiledArea().Value;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return (double)decimal.Round((decimal)Unit.ConvertSquareMeterToSquareFoot(res), 2) + " " + FrameworkStrings.SHORT_SQUARE_FOOT;
            
            return res.ToString("F") + " " + FrameworkStrings.SHORT_SQUARE_METRE;
        }

        public static double? GetWallTexturedArea()
        {
            if (Get.CurRoom == null)
                return null;
            
            if (m_Room_WallTexturedArea_M2 == 0)
                return null;
            
            return m_Room_WallTexturedArea_M2 / 1e6;
        }

        public static string GetWallTexturedAreaString()
        {
            if (Get.CurRoom == null)
                return "---";

            if (m_Room_WallTexturedArea_M2 == 0)
                return "---";
            
            double res = GetWallTexturedArea().Value;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return (double)decimal.Round((decimal)Unit.ConvertSquareMeterToSquareFoot(res), 2) + " " + FrameworkStrings.SHORT_SQUARE_FOOT;

            return res.ToString("F") + " " + FrameworkStrings.SHORT_SQUARE_METRE;
        }

        public static double? GetWallTiledArea()
        {
            if (Get.CurRoom == null)
                return null;
            
            if (m_Room_WallTiledArea_M2 == 0)
                return null;
            
            return m_Room_WallTiledArea_M2 / 1e6;
        }

        public static string GetWallTiledAreaString()
        {
            if (Get.CurRoom == null)
                return "---";

            if (m_Room_WallTiledArea_M2 == 0)
                return "---";

            double res = GetWallTiledArea().Value;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                return (double)decimal.Round((decimal)Unit.ConvertSquareMeterToSquareFoot(res), 2) + " " + FrameworkStrings.SHORT_SQUARE_FOOT;

            return res.ToString("F") + " " + FrameworkStrings.SHORT_SQUARE_METRE;
        }

        /// <summary>
        /// The wall textured percent truncates, while the tiled percents round. For example, 7.9e6
        /// textured over 20e6 wall gives 39.5, shown as 39%, whereas the same ratio for tiles gives
        /// 40%. A result of 0%, or a zero wall total, gives an empty string.
        /// </summary>
        public static string GetWallTexturedAreaPercent()
        {
            if (Get.CurRoom == null)
                return "";

            if (m_Room_WallPaintArea_M2 == 0)
                return "";

            int res = (int)(100.0 * m_Room_WallTexturedArea_M2 / m_Room_WallPaintArea_M2);
            if (res == 0)
                return "";
            
            return res + "%";
        }

        public static string GetWallTiledAreaPercent()
        {
            if (Get.CurRoom == null)
                return "";

            if (m_Room_WallPaintArea_M2 == 0)
                return "";

            // Math.Round uses banker's rounding by default, so an exact half such as 37.5 becomes
            // 38 and 36.5 becomes 36.
            int res = (int)Math.Round(100.0 * m_Room_WallTiledArea_M2 / m_Room_WallPaintArea_M2);
            if (res == 0)
                return "";
            
            return res + "%";
        }

        /// <summary>
        /// The denominator is recomputed from the floor surface each call, so a zero floor area
        /// returns an empty string instead of dividing by zero.
        /// </summary>
        public static string GetFloorTiledAreaPercent()
        {
            if (Get.CurRoom == null)
                return "";

            double floorArea = Get.CurRoom.Floor.Surface.CalculateAreaWithoutConnectionRegions(false);
            if (floorArea == 0)
                return "";

            int res = (int)Math.Round(100.0 * m_Room_FloorTiledArea_M2 / floorArea);
            if (res == 0)
                return "";
            
            return res + "%";
        }
        #endregion

        /// <summary>
        /// Recomputes every shared area total for the current room. It must run before the area,
        /// percent and GetOtherAreas getters, or they report figures from the previous room or an
        /// earlier state.
        /// </summary>
        public static void ProcessSurfaceAreas()
        {
            // Every accumulator is cleared before the room check, so with no current room all
            // totals read zero rather than keeping the previous room's values.
            m_Room_WallPaintArea_M2 = 0;
            m_Room_RoofPaintArea_M2 = 0;

            m_Room_FloorTiledArea_M2 = 0;
            m_Room_WallTiledArea_M2 = 0;
            m_Room_ConstructionArea_M2 = 0;
            m_Room_FloorTexturedArea_M2 = 0;
            m_Room_WallTexturedArea_M2 = 0;
            m_Room_FloorCeilArea_M2 = 0;
            m_Room_FreeArea_M2 = 0;
            
            if (Get.CurRoom == null)
                return;

            foreach (Surface surf in Get.CurRoom.AllSurfaces)
            {
                bool isShowerDrainSurface = false;
                // A roof-corner mural's RoofIn surface counts as roof paint area instead of wall
                // paint area. Its tiled or textured regions go to the "other" totals.
                bool isRoofCornerMural = surf.Type == SurfaceType.RoofIn && surf.Construction is RoofCornerMural;
                if (surf.Type == SurfaceType.ObjectIn && surf.Construction?.Group is ShowerDrainGroup)
                    isShowerDrainSurface = true;
                
                // Wall paint area takes every surface type except Floor, ObjectOut and FreeIn, and
                // also excludes shower-drain and roof-corner surfaces. Connection regions are
                // removed by passing true.
                if (!isShowerDrainSurface && surf.Type != SurfaceType.Floor && surf.Type != SurfaceType.ObjectOut && surf.Type != SurfaceType.FreeIn && !isRoofCornerMural)
                    m_Room_WallPaintArea_M2 += surf.CalculateAreaWithoutConnectionRegions(true);
                
                if (surf.Type == SurfaceType.ObjectOut || isRoofCornerMural)
                    m_Room_RoofPaintArea_M2 += surf.CalculateAreaWithoutConnectionRegions(true);
                
                // Each region in the surface's hierarchy is classified once. Tiled and textured
                // regions are split into floor, wall and other buckets, and every remaining region
                // adds to the free area.
                foreach (Region reg in surf.MainRegion.RegionsInHiererhy)
                {
                    if (reg is TiledRegion)
                    {
                        TiledRegion tiledReg = reg as TiledRegion;
                        
                        // A shower-drain group's ObjectIn surface is booked as floor tiling, so it
                        // raises the floor tiled figure rather than the wall figure.
                        if (surf.Type == SurfaceType.Floor || isShowerDrainSurface)
                            m_Room_FloorTiledArea_M2 += tiledReg.Area.CalculateArea();
                        else if (surf.Type != SurfaceType.FreeIn && surf.Type != SurfaceType.ObjectOut && !isRoofCornerMural)
                            m_Room_WallTiledArea_M2 += tiledReg.Area.CalculateArea();
                        else
                            m_Room_ConstructionArea_M2 += tiledReg.Area.CalculateArea();
                    }
                    else if (reg is TexturedRegion)
                    {
                        TexturedRegion texReg = reg as TexturedRegion;
                        
                        if (surf.Type == SurfaceType.Floor || isShowerDrainSurface)
                            m_Room_FloorTexturedArea_M2 += texReg.Area.CalculateArea();
                        else if (surf.Type != SurfaceType.FreeIn && surf.Type != SurfaceType.ObjectOut && !isRoofCornerMural)
                            m_Room_WallTexturedArea_M2 += texReg.Area.CalculateArea();
                        else
                            m_Room_FloorCeilArea_M2 += texReg.Area.CalculateArea();
                    }
                    else
                    {
                        // Any region that is neither tiled nor textured, including the main region
                        // when it appears in the hierarchy, adds to the third figure shown by
                        // GetOtherAreas.
                        m_Room_FreeArea_M2 += reg.Area.CalculateArea();
                    }
                }
            }
        }
    }
}
