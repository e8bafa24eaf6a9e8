/*
 * Re-links an IDM cabinet's side connections to the cabinets beside it as one undoable command,
 * matching neighbours by overlapping height range instead of equal mounting height. DoCommand
 * first removes any link between the source and the Top cabinet that GetConnectedCabinet reports
 * on each side. It then asks GetUpperCabinetsWithMatchedHeightRange for candidates whose vertical
 * span overlaps the source's span, from its mounting height to mounting height plus Height. Each
 * candidate whose opposite side box intersects the source's side box is linked in both directions.
 * Sub-commands are run through InvokeWithUndo as they are built and collected in an
 * UndoCumulativeCommand, and DoNothing is returned when none were needed.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    class ConnectSidesInRangeCommand : CabinetPlacementBase
    {
        /// <summary>
        /// The object whose sides are linked. A null value is allowed and makes DoCommand return
        /// DoNothing.
        /// </summary>
        private RoomObject sourceObject;

        public ConnectSidesInRangeCommand(RoomObject sourceObject) : base("Connect objects by sides")
        {
            this.sourceObject = sourceObject;
        }

        protected override Command DoCommand()
        {
            // Only objects backed by IDMObjectData have side boxes and connection lists. Anything
            // else, or a null source, ends the command here.
            var idmObjectData = this.sourceObject?.SanitaryObject as IDMObjectData;
            if (idmObjectData == null)
            {
                return Command.DoNothing;
            }

            // Both side boxes are taken in global coordinates via GlobalMatrix so they can be
            // intersected with the candidates' boxes. If either box is null, nothing is changed.
            BoundingBox rightSide = idmObjectData.IDMObject.GetBoundingBoxOfRightSide(sourceObject.GlobalMatrix);
            BoundingBox leftSide = idmObjectData.IDMObject.GetBoundingBoxOfLeftSide(sourceObject.GlobalMatrix);
            if (rightSide == null || leftSide == null) return Command.DoNothing;

            UndoCumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);


            var cabinetOnLeft = idmObjectData.IDMObject.GetConnectedCabinet(IDMTypeKeys.Top, true);
            // Both directions of an existing link to a Top cabinet are removed first. The scan
            // below then re-adds the links that the geometry still supports, because its Contains
            // checks run after these removals.
            if (cabinetOnLeft != null && idmObjectData.IDMObject.ConnectedToLeftSideObjects.Count > 0)
            {
                cumulativeCommand.Insert(new DisconnectObjectsCommand(idmObjectData.IDMObject.ConnectedToLeftSideObjects, cabinetOnLeft).InvokeWithUndo(false));
                cumulativeCommand.Insert(new DisconnectObjectsCommand(cabinetOnLeft.ConnectedToRightSideObjects, idmObjectData.IDMObject).InvokeWithUndo(false));
            }

            var cabinetOnRight = idmObjectData.IDMObject.GetConnectedCabinet(IDMTypeKeys.Top, false);
            if (cabinetOnRight != null && idmObjectData.IDMObject.ConnectedToRightSideObjects.Count > 0)
            {
                cumulativeCommand.Insert(new DisconnectObjectsCommand(idmObjectData.IDMObject.ConnectedToRightSideObjects, cabinetOnRight).InvokeWithUndo(false));
                cumulativeCommand.Insert(new DisconnectObjectsCommand(cabinetOnRight.ConnectedToLeftSideObjects, idmObjectData.IDMObject).InvokeWithUndo(false));
            }

            // The candidate range is the source's own vertical span. For example, mounting height
            // 1400 and Height 700 give the range 1400 to 2100.
            foreach (RoomObject roomObject in GetUpperCabinetsWithMatchedHeightRange(sourceObject.GlobalMountingHeight, sourceObject.GlobalMountingHeight + sourceObject.Height))
            {
                if (sourceObject == roomObject)
                {
                    continue;
                }

                IDMObjectData otherObjectData = roomObject.SanitaryObject as IDMObjectData;
                var otherRightSide = otherObjectData.IDMObject.GetBoundingBoxOfRightSide(roomObject.GlobalMatrix);
                var otherLeftSide = otherObjectData.IDMObject.GetBoundingBoxOfLeftSide(roomObject.GlobalMatrix);
                if (otherRightSide == null || otherLeftSide == null) continue;

                // The right side is tested first. Because of the else, a candidate touching both
                // sides of the source is linked on the right only.
                if (rightSide.Intersects(otherLeftSide))
                {
                    // Each direction is checked on its own, which adds a missing back-reference
                    // without duplicating an existing entry in either list.
                    if (!idmObjectData.IDMObject.ConnectedToRightSideObjects.Contains(otherObjectData.IDMObject))
                    {
                        cumulativeCommand.Insert(new ConnectObjectsCommand(idmObjectData.IDMObject.ConnectedToRightSideObjects, otherObjectData.IDMObject).InvokeWithUndo(false));
                    }

                    if (!otherObjectData.IDMObject.ConnectedToLeftSideObjects.Contains(idmObjectData.IDMObject))
                    {
                        cumulativeCommand.Insert(new ConnectObjectsCommand(otherObjectData.IDMObject.ConnectedToLeftSideObjects, idmObjectData.IDMObject).InvokeWithUndo(false));
                    }
                }
                else if (leftSide.Intersects(otherRightSide))
                {
                    if (!idmObjectData.IDMObject.ConnectedToLeftSideObjects.Contains(otherObjectData.IDMObject))
                    {
                        cumulativeCommand.Insert(new ConnectObjectsCommand(idmObjectData.IDMObject.ConnectedToLeftSideObjects, otherObjectData.IDMObject).InvokeWithUndo(false));
                    }

                    if (!otherObjectData.IDMObject.ConnectedToRightSideObjects.Contains(idmObjectData.IDMObject))
                    {
                        cumulativeCommand.Insert(new ConnectObjectsCommand(otherObjectData.IDMObject.ConnectedToRightSideObjects, idmObjectData.IDMObject).InvokeWithUndo(false));
                    }
                }
            }

            // An empty cumulative command means nothing had to change, so DoNothing is returned
            // instead.
            return cumulativeCommand.Commands.Count > 0 ? cumulativeCommand : Command.DoNothing;
        }

        /// <summary>
        /// Scans the current level's current room for top-level Top, Tall, Lower and Wardrobe
        /// objects whose vertical span overlaps the range from bottom to top. A Wardrobe qualifies
        /// only if it holds a tank or oven container. The list is rebuilt on every call, and it can
        /// include the source object itself.
        /// </summary>
        private static List<RoomObject> GetUpperCabinetsWithMatchedHeightRange(double bottom, double top)
        {
            List<RoomObject> res = new List<RoomObject>();
            foreach (RoomObject roomObject in Priteza.Framework.Get.CurLevel.CurrentRoom.RoomObjects)
            {
                // Room objects with no sanitary object or no IDM data are skipped.
                IDMObjectData idmObjectData = roomObject.SanitaryObject?.GetIDMObjectData();
                if (idmObjectData != null)
                {
                    if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.Top || idmObjectData.IDMObject.BaseType == IDMTypeKeys.Tall || idmObjectData.IDMObject.BaseType == IDMTypeKeys.Lower || idmObjectData.IDMObject.BaseType == IDMTypeKeys.Wardrobe)
                    {
                        if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.Wardrobe)
                        {
                            // A Wardrobe counts only if it has at least one of these two equipment
                            // types; any other Wardrobe is left out.
                            if (!idmObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>() { IDMEquipmentTypes.WardrobeTankContainer, IDMEquipmentTypes.WardrobeOvenContainer }))
                            {
                                continue;
                            }
                        }

                        // Touching at the top counts, but touching at the bottom does not. With
                        // the range 1400 to 2100, an object mounted at 2100 is kept because 2100 >
                        // 2100 is false. An object at 700 with Height 700 ends at 1400 <= 1400 and
                        // is dropped.
                        if (roomObject.GlobalMountingHeight > top) continue;
                        if (roomObject.GlobalMountingHeight + roomObject.Height <= bottom) continue;

                        // Only objects without an IDM parent are returned. Nested children never
                        // become link candidates.
                        if (idmObjectData.IDMObject.Parent == null)
                        {
                            res.Add(roomObject);
                        }
                    }
                }
            }
            return res;
        }
    }
}
