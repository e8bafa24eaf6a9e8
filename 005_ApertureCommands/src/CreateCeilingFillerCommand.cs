/*
 * Adds, resizes or removes the bottom ceiling filler on one side of a Lower, Top or Tall cabinet,
 * so that adjoining cabinets show a single filler of the right width. DoCommand runs a series of
 * guards and then picks the tallest horizontal neighbour on the requested side. With no neighbour,
 * it places a new filler through AddCommandToList or resizes the existing one through
 * AddWidthAdjustment. With a neighbour, PlanFillerSwap compares the two cabinets' carcase
 * thicknesses and decides which of their facing fillers to keep, resize or remove. Every change is
 * gathered in an UndoCumulativeCommand, and BuildFillerMoveCommand puts a resized filler back at
 * its connector point.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    class CreateCeilingFillerCommand : CabinetPlacementBase
    {
        /// <summary>
        /// The cabinet that receives or adjusts the filler. A null value is allowed and makes
        /// DoCommand return DoNothing.
        /// </summary>
        private RoomObject cabinetObject;
        /// <summary>
        /// The requested filler side. Only BottomLeft and BottomRight are acted on.
        /// </summary>
        private IDMCeilingFiller.CeilingFillerSideTypes fillerSide;

        public CreateCeilingFillerCommand(RoomObject cabinetObject, IDMCeilingFiller.CeilingFillerSideTypes fillerSide) : base("Create CeilingFiller")
        {
            this.cabinetObject = cabinetObject;
            this.fillerSide = fillerSide;
        }

        /// <summary>
        /// The guards run in order and each one returns DoNothing. They reject overlap mode, any
        /// side other than the two bottom sides, a missing IDM object, a base type other than
        /// Lower, Top or Tall, a side IDMGeometryBuilder does not support for this object, and a
        /// cabinet without clear ground space.
        /// </summary>
        protected override Command   DoCommand()
        {
            if (AllowOverlap)
            {
                return Command.DoNothing;
            }

            if (fillerSide != IDMCeilingFiller.CeilingFillerSideTypes.BottomLeft && fillerSide != IDMCeilingFiller.CeilingFillerSideTypes.BottomRight)
            {
                return Command.DoNothing;
            }

            IDMObjectData idmObjectData = cabinetObject?.SanitaryObject as IDMObjectData;
            if (idmObjectData == null)
            {
                return Command.DoNothing;
            }

            IDMObject idmObject = idmObjectData.IDMObject;
            if (idmObject.BaseType != IDMTypeKeys.Lower && idmObject.BaseType != IDMTypeKeys.Top && idmObject.BaseType != IDMTypeKeys.Tall)
            {
                return Command.DoNothing;
            }

            if (!IDMGeometryBuilder.Instance.GetSupportedCeilingFillerTypes(idmObject).Contains(fillerSide))
            {
                return Command.DoNothing;
            }

            if (!HasClearGroundSpace(cabinetObject))
            {
                return Command.DoNothing;
            }

            // BottomRight passes true, which makes the helper read ConnectedToLeftSideObjects.
            // BottomLeft reads ConnectedToRightSideObjects.
            IDMObject rightLeftConnectedHorizontalObject2 = this.GetRightLeftConnectedHorizontalObject(idmObject, fillerSide == IDMCeilingFiller.CeilingFillerSideTypes.BottomRight);
            if (rightLeftConnectedHorizontalObject2 == null)
            {
                // With no horizontal neighbour, an object of TypeKeyClass Wardrobe never receives
                // a filler.
                if (idmObject.TypeKeyClass == IDMTypeKeyClass.Wardrobe)
                {
                    return Command.DoNothing;
                }

                bool isRight = fillerSide == IDMCeilingFiller.CeilingFillerSideTypes.BottomLeft;
                // A cabinet whose carcase shape is not standard is refused when
                // MeasureWallDistance on the side given by isRight is below 10.
                if (!IsStandardCarcaseShape(idmObject) && MeasureWallDistance(EffectiveRoom, cabinetObject, isRight) < 10)
                {
                    return Command.DoNothing;
                }

                // If no filler of this side is found, a new one is placed. Otherwise the existing
                // one is set to the carcase thickness on the matching side, less the value from
                // AdjustForShapeSide, and moved back to its connector.
                var tuple = FindCeilingFiller2(idmObject, fillerSide);
                if (tuple.Item2 == null)
                {
                    UndoCumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);
                    AddCommandToList(cumulativeCommand, cabinetObject, idmObject, fillerSide);
                    return cumulativeCommand;
                }
                else
                {
                    // The side pairing matches PlanFillerSwap: BottomRight uses the left carcase
                    // thickness and BottomLeft uses the right one.
                    double num = (fillerSide == IDMCeilingFiller.CeilingFillerSideTypes.BottomRight) ? idmObject.GetCarcaseThicknessLeft() : idmObject.GetCarcaseThicknessRight();
                    UndoCumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);
                    double num2 = AdjustForShapeSide(idmObject, tuple.Item1.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.BottomRight, tuple.Item2.Thickness);
                    AddWidthAdjustment(cumulativeCommand, cabinetObject, tuple.Item2, tuple.Item1, num - num2);
                    return cumulativeCommand;
                }
            }
            else
            {
                IDMObject rightLeftConnectedHorizontalObject = this.GetRightLeftConnectedHorizontalObject(idmObject, fillerSide == IDMCeilingFiller.CeilingFillerSideTypes.BottomRight);
                if (rightLeftConnectedHorizontalObject == null)
                {
                    return Command.DoNothing;
                }

                UndoCumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);

                // The neighbour's room object is looked up in EffectiveRoom. The cabinet is passed
                // as the parent and the neighbour as the child of the swap.
                RoomObject otherRoomObject = FindRoomObjectForIdm(EffectiveRoom, rightLeftConnectedHorizontalObject);
                PlanFillerSwap(cumulativeCommand, (cabinetObject, idmObject), (otherRoomObject, rightLeftConnectedHorizontalObject), fillerSide);

                return cumulativeCommand;
            }
        }

        /// <summary>
        /// Retrieves the connected object on either the left or right side of the specified IDM object based on the given criteria.
        /// </summary>
        /// <param name="idmObject">The IDM object to retrieve the connected object from.</param>
        /// <param name="isLeft">A boolean value indicating whether to retrieve the connected object from the left side (true) or the right side (false).</param>
        /// <returns>
        /// The connected object on the specified side of the IDM object that meets the specified criteria: The object must be of base type Top, Tall or Lower. Among multiple connected objects, the one with the maximum mounting height (GlobalMountingHeight + Height) is returned.
        /// Null if no connected object is found or if no connected object meets the criteria.
        /// </returns>
        private IDMObject GetRightLeftConnectedHorizontalObject(IDMObject idmObject, bool isLeft)
        {
            // The isLeft flag selects which connection list is read. A null or empty list yields
            // null.
            List<IDMObject> connection = isLeft ? idmObject.ConnectedToLeftSideObjects : idmObject.ConnectedToRightSideObjects;
            if (connection == null || connection.Count == 0)
            {
                return null;
            }

            List<IDMObject> horizontalConnections = new List<IDMObject>();
            foreach (IDMObject connectedObject in connection)
            {
                if (connectedObject.BaseType == IDMTypeKeys.Top || connectedObject.BaseType == IDMTypeKeys.Tall || connectedObject.BaseType == IDMTypeKeys.Lower)
                {
                    horizontalConnections.Add(connectedObject);
                }
            }

            // With exactly one horizontal neighbour, it is returned without a room object lookup.
            // This means it is chosen even if it has no room object.
            if (horizontalConnections.Count == 1)
            {
                return horizontalConnections[0];
            }

            // Because maxHeight starts at 0, a neighbour whose top is at or below 0, or one that
            // has no room object, is never chosen. On equal tops the first one in the list wins.
            // With no horizontal neighbours at all, the result is null.
            double maxHeight = 0;
            IDMObject resultIDMObject = null;
            foreach (IDMObject hc in horizontalConnections)
            {
                RoomObject roomObject = FindRoomObjectForIdm(EffectiveRoom, hc);
                if (roomObject != null)
                {
                    double height = roomObject.GlobalMountingHeight + roomObject.Height;
                    if (height > maxHeight)
                    {
                        resultIDMObject = hc;
                        maxHeight = height;
                    }
                }
            }
            return resultIDMObject;
        }

        /// <summary>
        /// Retrieves the ceiling filler of the given location type among the children of the specified IDM object.
        /// </summary>
        /// <param name="idmObject">The IDM object whose ceiling filler is to be retrieved.</param>
        /// <param name="locationType">The location type of the ceiling filler to look for.</param>
        /// <returns>
        /// A tuple containing the ceiling filler and its associated room object if found; otherwise, returns a tuple with null values for both the filler and room object.
        /// </returns>
        internal static (IDMCeilingFiller, RoomObject) FindCeilingFiller2(IDMObject idmObject, IDMCeilingFiller.CeilingFillerSideTypes locationType)
        {
            foreach (IDMObject child in idmObject.Children)
            {
                IDMCeilingFiller cf = child as IDMCeilingFiller;
                if (cf != null && cf.LocationType == locationType)
                {
                    // A matching filler that has no room object in the current room is skipped,
                    // and the search moves on to the next child. The first filler that has a room
                    // object wins.
                    foreach (RoomObject roomObject in Priteza.Framework.Get.CurRoom.RoomObjects)
                    {
                        IDMObjectData idmObjectData = roomObject.SanitaryObject?.GetIDMObjectData();
                        if (idmObjectData != null && idmObjectData.IDMObject == cf)
                        {
                            return (cf, roomObject);
                        }
                    }
                }
            }
            return (null, null);
        }

        /// <summary>
        /// Decides which of two adjoining cabinets keeps the filler at their shared joint. The
        /// parent is checked on fillerSide and the child on the opposite side. The decision is
        /// driven by the difference between the two carcase thicknesses at that joint.
        /// </summary>
        internal static void PlanFillerSwap(UndoCumulativeCommand ucc, (RoomObject, IDMObject) parentRoomObjectObject, (RoomObject, IDMObject) childRoomObjectObject, IDMCeilingFiller.CeilingFillerSideTypes fillerSide)
        {
            // The child meets the parent with its opposite side. For example, a BottomRight
            // request on the parent looks for the child's BottomLeft filler.
            IDMCeilingFiller.CeilingFillerSideTypes filleSide = fillerSide == IDMCeilingFiller.CeilingFillerSideTypes.BottomRight ? IDMCeilingFiller.CeilingFillerSideTypes.BottomLeft : IDMCeilingFiller.CeilingFillerSideTypes.BottomRight;

            var togleftfiller = FindCeilingFiller2(childRoomObjectObject.Item2, filleSide);
            var toInsertRightFiller = FindCeilingFiller2(parentRoomObjectObject.Item2, fillerSide);

            // A BottomRight side reads the left carcase thickness and BottomLeft reads the right
            // one, for both objects.
            double carcaseThicknessOfChildObject = filleSide == IDMCeilingFiller.CeilingFillerSideTypes.BottomRight ? childRoomObjectObject.Item2.GetCarcaseThicknessLeft() : childRoomObjectObject.Item2.GetCarcaseThicknessRight();
            double carcaseThicknessOfParentObject = fillerSide == IDMCeilingFiller.CeilingFillerSideTypes.BottomRight ? parentRoomObjectObject.Item2.GetCarcaseThicknessLeft() : parentRoomObjectObject.Item2.GetCarcaseThicknessRight();
                                                                                   
            // Differences under 16 count as equal, and both facing fillers are removed. For
            // example, parent 19 and child 18 differ by 1, so any filler on either side of the
            // joint is removed.
            if(Math.Abs(carcaseThicknessOfParentObject - carcaseThicknessOfChildObject) < 16)
            {
                //Remove the filler from both sides if they are of the same size.

                if (togleftfiller.Item2 == null && toInsertRightFiller.Item2 == null) return;

                CumulativeCommand removeCommand = new CumulativeCommand(CommandsStrings.REMOVE_ROOMOBJECT);
                // Each removal pairs RemoveIdmChildCommand with RemoveRoomObjectCommand, so the
                // IDM child and its room object go together.
                if (togleftfiller.Item2 != null)
                {
                    removeCommand.Add(new RemoveIdmChildCommand(childRoomObjectObject.Item2, togleftfiller.Item1));
                    removeCommand.Add(new RemoveRoomObjectCommand(togleftfiller.Item2));
                }

                if (toInsertRightFiller.Item2 != null)
                {
                    removeCommand.Add(new RemoveIdmChildCommand(parentRoomObjectObject.Item2, toInsertRightFiller.Item1));
                    removeCommand.Add(new RemoveRoomObjectCommand(toInsertRightFiller.Item2));
                }

                ucc.Add(removeCommand.InvokeWithUndo(true));
            }
            else if(carcaseThicknessOfChildObject > carcaseThicknessOfParentObject)
            {
                // When the child is thicker, only the child keeps a filler, so any parent filler
                // at this joint is removed first.
                if(toInsertRightFiller.Item2 != null)
                {
                    CumulativeCommand editCommand = new CumulativeCommand(CommandsStrings.EDIT);
                    editCommand.Add(new RemoveIdmChildCommand(parentRoomObjectObject.Item2, toInsertRightFiller.Item1));
                    editCommand.Add(new RemoveRoomObjectCommand(toInsertRightFiller.Item2));
                    ucc.Add(editCommand.InvokeWithUndo(true));
                }

                if (togleftfiller.Item2 == null)
                {
                    // When the child has no filler, a new one is placed on its opposite side, and
                    // no width is computed.
                    AddCommandToList(ucc, childRoomObjectObject.Item1, childRoomObjectObject.Item2, filleSide);
                    return;
                }

                // Only the sign of AdjustForShapeSide is used here. A positive result gives an
                // offset of 0, and anything else gives the filler's Thickness. For example, child
                // 38, parent 19 and a non-positive result with Thickness 19 give a width of 38 -
                // 19 + 19 = 38.
                double shapeOffset = AdjustForShapeSide(childRoomObjectObject.Item2, togleftfiller.Item1.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.BottomRight, togleftfiller.Item2.Thickness);
                shapeOffset = shapeOffset > 0 ? 0 : togleftfiller.Item2.Thickness;
                AddWidthAdjustment(ucc, childRoomObjectObject.Item1, togleftfiller.Item2, togleftfiller.Item1, carcaseThicknessOfChildObject - carcaseThicknessOfParentObject + shapeOffset);
            }
            else if(carcaseThicknessOfChildObject < carcaseThicknessOfParentObject)
            {
                // When the parent is thicker, the roles are mirrored: the child's filler is
                // removed, and the parent's filler is resized or newly placed.
                if (togleftfiller.Item2 != null)
                {
                    CumulativeCommand removeCommand = new CumulativeCommand(CommandsStrings.REMOVE_ROOMOBJECT);
                    removeCommand.Add(new RemoveIdmChildCommand(childRoomObjectObject.Item2, togleftfiller.Item1));
                    removeCommand.Add(new RemoveRoomObjectCommand(togleftfiller.Item2));
                    ucc.Add(removeCommand.InvokeWithUndo(true));
                }

                if (toInsertRightFiller.Item2 != null)
                {
                    double shapeOffset = AdjustForShapeSide(parentRoomObjectObject.Item2, toInsertRightFiller.Item1.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.BottomRight, toInsertRightFiller.Item2.Thickness);
                    shapeOffset = shapeOffset > 0 ? 0 : toInsertRightFiller.Item2.Thickness;
                    // The width is the parent's extra thickness plus shapeOffset, using the same
                    // sign rule as the child branch above.
                    AddWidthAdjustment(ucc, parentRoomObjectObject.Item1, toInsertRightFiller.Item2, toInsertRightFiller.Item1, carcaseThicknessOfParentObject - carcaseThicknessOfChildObject + shapeOffset);
                }else
                {
                    AddCommandToList(ucc, parentRoomObjectObject.Item1, parentRoomObjectObject.Item2, fillerSide);
                }
            }
        }

        /// <summary>
        /// Changes the filler's width only when it differs from the target by more than 0.5. For
        /// example, 19.3 against a target of 19 is left alone. The filler is then moved back to its
        /// connector even when the width is unchanged.
        /// </summary>
        internal static void AddWidthAdjustment(UndoCumulativeCommand ucc, RoomObject roomObject, RoomObject fillerObject, IDMCeilingFiller ceilingFiller, double width)
        {
            if (Math.Abs(fillerObject.Width - width) > 0.5)
            {
                ucc.Insert(new SetWidthCommand("Set width", fillerObject, width).InvokeWithUndo(true));
            }

            Command changeLocation = BuildFillerMoveCommand(roomObject, fillerObject, ceilingFiller);
            if (changeLocation != null)
            {
                ucc.Insert(changeLocation.InvokeWithUndo(true));
            }
        }

        /// <summary>
        /// Places a new filler for cabinetIDMObject on the given side. If PlaceCeilingFiller
        /// returns no room object, nothing is added.
        /// </summary>
        private static void AddCommandToList(UndoCumulativeCommand ucc, RoomObject cabinetObject, IDMObject cabinetIDMObject, IDMCeilingFiller.CeilingFillerSideTypes fillerSide)
        {
            // The connector is set to the cabinet's current location and angle before it is passed
            // to PlaceCeilingFiller.
            cabinetObject.Connector.Location = cabinetObject.Location;
            cabinetObject.Connector.RotationZ = cabinetObject.Angle;

            var tuple = SanitaryPlacement.PlaceCeilingFiller(cabinetObject, cabinetObject.Connector, cabinetIDMObject, fillerSide, null);
            if (tuple.Item1 == null)
            {
                return;
            }

            // The RemoveIdmChildCommand for the new filler is added without being invoked. The
            // AddRoomObjectCommand after it is invoked and inserted.
            ucc.Add(new RemoveIdmChildCommand(cabinetIDMObject, ((IDMObjectData)tuple.Item1.SanitaryObject).IDMObject));
            ucc.Insert(new AddRoomObjectCommand(tuple.Item1, tuple.Item2).InvokeWithUndo(true));

            // A filler for a grouped cabinet is moved into the same group.
            GroupObject group = cabinetObject.Group;
            if (group != null)
            {
                ucc.Insert(new MoveRoomObjectToGroupCommand(tuple.Item1, group).InvokeWithUndo(true));
            }
        }

        /// <summary>
        /// Computes where the filler should sit: the filler connector's XY from IDMGeometryBuilder,
        /// taken into global space by the owner's 2D matrix, at the height of the owner's top. The
        /// point is then converted into the filler's local frame through the inverse of
        /// LocalConnectorMatrix. The result is null when no move is needed.
        /// </summary>
        internal static Command BuildFillerMoveCommand(RoomObject ownerRO, RoomObject fillerRO, IDMCeilingFiller ceilingFiller)
        {
            AffineTransform globalTransform = ownerRO.GetMatrix2D();
            Point2D locPoint = IDMGeometryBuilder.Instance.GetCeilingFillerConnector(ceilingFiller).Location.ToPointXY();

            Point2D pGlobal = globalTransform.Transform(locPoint);

            // The Z value is the owner's top, GlobalMountingHeight plus Height. For example, a
            // cabinet mounted at 1400 with Height 700 puts the filler at 2100.
            Point3D localPos = fillerRO.LocalConnectorMatrix.Inverse.Transform(new Point3D(pGlobal, ownerRO.GlobalMountingHeight + ownerRO.Height));

            // A move is issued only when the computed position differs from the current Location
            // under Equals with 1 as its second argument. Otherwise null is returned, and
            // AddWidthAdjustment adds nothing.
            if (!localPos.Equals(fillerRO.Location, 1))
            {
                return new SetElementLocationCommand("!", fillerRO, localPos);
            }
            return null;
        }
    }
}
