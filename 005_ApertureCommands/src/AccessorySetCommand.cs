/*
 * Places a whole accessory set into the effective room by running five fixture-specific placements
 * in a fixed order: washbasin, toilet, bath, bidet, shower. The undo step of each placement is
 * collected into one cumulative undo. Each sub-command's changed and placed objects are moved into
 * this command's own lists, so callers see one combined result. The static helpers serve the
 * placement code. One unions clearance rectangles around room objects, another picks objects of a
 * requested sub-category that touch such an area, and a third maps a fixture sub-category to the
 * accessory sub-categories it accepts.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    public class AccessorySetCommand : AccessoryPlacementBase
    {
        /// <summary>
        /// The set handed to every sub-placement; the same instance is also passed to the base
        /// class.
        /// </summary>
        private readonly AccessorySet accessorySet;

        public AccessorySetCommand(string description, AccessorySet accessorySet)
            : base(accessorySet, description)
        {
            this.accessorySet = accessorySet;
        }

        protected override Command DoCommand()
        {
            // Gathers the undo step of every sub-placement that did something. It is returned even
            // when nothing was inserted, so this command never returns DoNothing.
            UndoCumulativeCommand buUndo = new UndoCumulativeCommand(this);
            // Cleared first so a repeated run carries nothing over from the previous one;
            // RunPlacement only appends to these lists.
            this.ChangedObjects.Clear();
            this.PlacedObjects.Clear();
            // The order of the five calls is the order in which accessories are placed and their
            // undo steps inserted. A sub-placement returning null or DoNothing contributes
            // nothing.
            var placeCommand = this.RunPlacement(new WashbasinAccessoryCommand(this.accessorySet));
            if (placeCommand != null && placeCommand != Command.DoNothing)
            {
                buUndo.Insert(placeCommand);
            }
            placeCommand = this.RunPlacement(new ToiletAccessoryCommand(this.accessorySet));
            if (placeCommand != null && placeCommand != Command.DoNothing)
            {
                buUndo.Insert(placeCommand);
            }
            placeCommand = this.RunPlacement(new BathAccessoriesCommand(this.accessorySet));
            if (placeCommand != null && placeCommand != Command.DoNothing)
            {
                buUndo.Insert(placeCommand);
            }

            placeCommand = this.RunPlacement(new BidetAccessoriesCommand(this.accessorySet));
            if (placeCommand != null && placeCommand != Command.DoNothing)
            {
                buUndo.Insert(placeCommand);
            }
            placeCommand = this.RunPlacement(new ShowerAccessoryCommand(this.accessorySet));
            if (placeCommand != null && placeCommand != Command.DoNothing)
            {
                buUndo.Insert(placeCommand);
            }
            return buUndo;
        }

        /// <summary>
        /// Runs one sub-placement in this command's effective room. Only when it produced a real
        /// command are its changed and placed objects appended here, and its own lists are then
        /// emptied so nothing is reported twice. The sub-command's result is returned unchanged,
        /// including null or DoNothing.
        /// </summary>
        private Command RunPlacement(AccessoryPlacementBase baseCreator)
        {
            var cb = baseCreator.PerformInRoom(this.EffectiveRoom);
            if (cb != null && cb != Command.DoNothing)
            {
                this.ChangedObjects.AddRange(baseCreator.ChangedObjects);
                this.PlacedObjects.AddRange(baseCreator.PlacedObjects);
                baseCreator.ChangedObjects.Clear();
                baseCreator.PlacedObjects.Clear();
            }

            return cb;
        }

        /// <summary>
        /// Unions one rectangle per room object and returns the union, or null when the list is
        /// empty. Along the face direction each rectangle runs from toeCap before the connector to
        /// toeCap past the object's width. Across the object it runs from 200 behind the connector
        /// to 200 beyond its thickness. Example: width 600, thickness 500 and toeCap 50 give a 700
        /// by 900 rectangle.
        /// </summary>
        public static Area BuildClearanceArea(List<RoomObject> roomObjects, double toeCap)
        {
            Area cabinetsArea = null;
            foreach (var roomObject in roomObjects)
            {
                Point2D location = roomObject.GlobalConnector.Location.ToPointXY();
                Vector2D faceDirection = AccessoryPlacementBase.GetRotationDirection(roomObject);
                // Points from the connector across the object's depth; SelectObjectsInArea probes
                // along the same direction.
                Vector2D areaNormal = -faceDirection.Normal();

                double areaFarLength = 200;
                Point2D topLeftArea = location - areaFarLength * areaNormal;
                double areaNearLength = toeCap;
                Point2D bottomLeftArea = topLeftArea - areaNearLength * faceDirection;
                // Both base corners lie 200 behind the connector; the end corners are pushed
                // thickness plus twice 200 forward, so the band also extends 200 past the front.
                Point2D bottomRightArea = topLeftArea + (areaNearLength + roomObject.Width) * faceDirection;

                Point2D topLeftAreaEnd = bottomLeftArea + (roomObject.Thickness + 2 * areaFarLength) * areaNormal;
                Point2D topRightAreaEnd = bottomRightArea + (roomObject.Thickness + 2 * areaFarLength) * areaNormal;
                GeneralPath areaPath = new GeneralPath();
                areaPath.MoveTo(bottomLeftArea);
                areaPath.LineTo(topLeftAreaEnd);
                areaPath.LineTo(topRightAreaEnd);
                areaPath.LineTo(bottomRightArea);
                areaPath.ClosePath();
                // The first rectangle seeds the Area and later ones are added to it, so
                // overlapping rectangles merge.
                if (cabinetsArea == null)
                {
                    cabinetsArea = new Area(areaPath);
                }
                else
                {
                    cabinetsArea.Add(areaPath);
                }
            }

            return cabinetsArea;
        }

        /// <summary>
        /// Returns the objects whose sub-category matches and that touch cabinetsArea, or null
        /// instead of an empty list. An object is tested at nine points: its connector, its width
        /// midpoint and its far end, each at depth 0, at half thickness and at full thickness. It
        /// is skipped outright when its midpoint at half depth already lies inside one of
        /// existingSinksDepth.
        /// </summary>
        public static List<RoomObject> SelectObjectsInArea(Area cabinetsArea, SanitarySubCategoryTypes sanitarySubCategoryType, List<Shape> existingSinksDepth, List<RoomObject> filteredOutOfAreaRoomObject)
        {
            var result = new List<RoomObject>();
            foreach (var roomObject in filteredOutOfAreaRoomObject)
            {
                if (roomObject.SanitaryObject == null)
                    continue;

                var sanitaryObjectTypeCode = SanitaryCategoryResolver.GetSubCategory(roomObject);
                // An object with no resolvable sub-category still counts when the set's covered
                // categories for its object type include the requested one; it is then treated as
                // that sub-category.
                if (sanitaryObjectTypeCode == SanitarySubCategoryTypes.Unknown)
                {
                    if (!AccessorySet.GetCoveredCategories(roomObject.SanitaryObject.GetObjectType()).Contains(sanitarySubCategoryType))
                        continue;
                    sanitaryObjectTypeCode = sanitarySubCategoryType;
                }

                if (sanitaryObjectTypeCode != sanitarySubCategoryType)
                    continue;
                var address = roomObject.GlobalConnector.Location.ToPointXY();
                Vector2D faceDirection = AccessoryPlacementBase.GetRotationDirection(roomObject);
                // Half the thickness along the same across-depth direction BuildClearanceArea
                // uses, so adding it once or twice steps to the middle and to the far side of the
                // object.
                var inclinedAreaNormal = (-roomObject.Thickness / 2) * faceDirection.Normal();
                var sinkAddress = address + (roomObject.Width / 2) * faceDirection;
                if (IsInsideAny(sinkAddress + inclinedAreaNormal, existingSinksDepth))
                    continue;
                // The checks stop at the first probe point found inside the area, so an object is
                // added at most once.
                if (cabinetsArea.Contains(address))
                {
                    result.Add(roomObject);
                    continue;
                }
                if (cabinetsArea.Contains(address + inclinedAreaNormal) ||
                    cabinetsArea.Contains(address + 2 * inclinedAreaNormal))
                {
                    result.Add(roomObject);
                    continue;
                }
                if (cabinetsArea.Contains(sinkAddress) || cabinetsArea.Contains(sinkAddress + inclinedAreaNormal) ||
                    cabinetsArea.Contains(sinkAddress + 2 * inclinedAreaNormal))
                {
                    result.Add(roomObject);
                    continue;
                }
                // Moves from the width midpoint to the far end, connector plus full width.
                sinkAddress += (roomObject.Width / 2) * faceDirection;
                if (cabinetsArea.Contains(sinkAddress) || cabinetsArea.Contains(sinkAddress + inclinedAreaNormal) ||
                    cabinetsArea.Contains(sinkAddress + 2 * inclinedAreaNormal))
                {
                    result.Add(roomObject);
                    continue;
                }
            }
            return result.Count > 0 ? result : null;
        }

        /// <summary>
        /// Returns false for a null list or a NaN point, so such a probe never counts as covered by
        /// an existing sink.
        /// </summary>
        private static bool IsInsideAny(Point2D sinkAddress,
            List<Shape> existingSinksDepth)
        {
            if (existingSinksDepth == null || sinkAddress.IsNaN())
                return false;
            return existingSinksDepth.Any(s => s.Contains(sinkAddress));
        }

        /// <summary>
        /// Maps a fixture sub-category to the accessory sub-categories allowed with it; any other
        /// input yields an empty list rather than null. A fresh list is built on each call, so
        /// callers may modify it.
        /// </summary>
        public static List<SanitarySubCategoryTypes> GetSubCategoriesFor(SanitarySubCategoryTypes item)
        {
            List<SanitarySubCategoryTypes> allowedTypes = new List<SanitarySubCategoryTypes>();
            if (item == SanitarySubCategoryTypes.Sink_Bowl)
            {
                allowedTypes.Add(SanitarySubCategoryTypes.Single_faucet);
                allowedTypes.Add(SanitarySubCategoryTypes.Shelf);
                allowedTypes.Add(SanitarySubCategoryTypes.Handshower);
                allowedTypes.Add(SanitarySubCategoryTypes.Water_trap);
                return allowedTypes;
            }
            if (item == SanitarySubCategoryTypes.Dual_basins_sink_bowl)
            {
                allowedTypes.Add(SanitarySubCategoryTypes.Dual_faucet);
                allowedTypes.Add(SanitarySubCategoryTypes.Dual_water_trap);
                return allowedTypes;
            }
            if (item == SanitarySubCategoryTypes.Bidet)
            {
                allowedTypes.Add(SanitarySubCategoryTypes.Water_trap);
                allowedTypes.Add(SanitarySubCategoryTypes.Shelf);
                return allowedTypes;
            }
            if (item == SanitarySubCategoryTypes.Bath)
            {
                allowedTypes.Add(SanitarySubCategoryTypes.Water_trap);
                return allowedTypes;
            }
            if (item == SanitarySubCategoryTypes.Washbasin_built_in)
            {
                allowedTypes.Add(SanitarySubCategoryTypes.Cover_plate);
                return allowedTypes;
            }
            if (item == SanitarySubCategoryTypes.Wall_hung_toilet)
            {
                allowedTypes.Add(SanitarySubCategoryTypes.Flush_plate);
                return allowedTypes;
            }
            return allowedTypes;
        }
    }
}
