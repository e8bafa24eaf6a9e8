/*
 * Places a cabinet-database (IDM) room object against a cabinet already in the room and commits it
 * through room-object commands. It places the object either past the target's far end along the
 * target's local X axis (the "after" side) or in front of its origin (the "before" side).
 * DoCommand chooses the target: the one given to the internal constructor, or one found from the
 * room's current object by FindCurrentCabinet and CanConnectTo. CanPlaceAfter and CanPlaceBefore
 * check that a side is free, and both may delete neighbour links from the target's IDM object as
 * they go. An anchor point is computed in the target's 2D frame, PlaceNextTo or the nearest room
 * connector positions the private RoomObject, and FitToWall may shrink joiner panels to the free
 * wall length. Hobs with plumbing and corner or panel objects with lamps may instead go through
 * DoTopLampsCommand, which replaces or adds objects over existing hobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.Command;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.DraftElements.AssociatedModeShells;

namespace ApertureCommands
{
    /// <summary>
    /// Every placement step writes into the same private RoomObject (connector, pose, shape
    /// parameters), so later steps see the changes made by earlier ones.
    /// </summary>
    public class CabinetConnectCommand : CabinetPlacementBase
    {
        /// <summary>
        /// Accepts only an object whose sanitary object comes from the IDM database. It keeps a
        /// deep clone, so placement changes never reach the caller's instance. No fixed target is
        /// set, and both sides stay enabled by the field defaults.
        /// </summary>
        public CabinetConnectCommand(RoomObject roomObject)
            : base(CommandsStrings.CREATE_ROOM_OBJECT)
        {
            if (roomObject == null || roomObject.SanitaryObject == null)
                throw new ArgumentNullException("roomObject");
           if (roomObject.SanitaryObject.DatabaseType != Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes.IDM)
                throw new ArgumentException("roomObject");
            RoomObject = (RoomObject)roomObject.DeepClone();
        }

        /// <summary>
        /// Stores roomObject itself rather than a clone, fixes the target cabinet, and sets the
        /// side flags. Both objects must be IDM objects. Because m_current is then non-null,
        /// DoCommand skips the lamp path and FindCurrentCabinet.
        /// </summary>
        internal CabinetConnectCommand(RoomObject roomObject, RoomObject current, bool top, bool bottom)
          : base(CommandsStrings.CREATE_ROOM_OBJECT)
        {
            if (roomObject?.SanitaryObject == null)
                throw new ArgumentNullException("roomObject");
            if (roomObject.SanitaryObject.DatabaseType != Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes.IDM)
                throw new ArgumentException("roomObject");
            if (current?.SanitaryObject == null)
                throw new ArgumentNullException("roomObject");
            if (current.SanitaryObject.DatabaseType != Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes.IDM)
                throw new ArgumentException("roomObject");
            RoomObject = roomObject;
            m_current = current;
            m_top = top;
            m_bottom = bottom;
        }

        /// <summary>
        /// The object being placed, written by PlaceNextTo, FitToWall, AdjustPanelThickness and the
        /// connector branches of DoCommand.
        /// </summary>
        private RoomObject RoomObject { get; set; }

        /// <summary>
        /// Fixed target cabinet. When it is null, DoCommand may try DoTopLampsCommand first and
        /// then searches with FindCurrentCabinet.
        /// </summary>
        private RoomObject m_current { get; set; }


        /// <summary>
        /// Gates the CanPlaceBefore branch of DoCommand, which uses negative local X or a -90
        /// rotation.
        /// </summary>
        bool m_top = true;

        /// <summary>
        /// Gates the CanPlaceAfter branch of DoCommand, which is tried before the other side.
        /// </summary>
        bool m_bottom = true;

        /// <summary>
        /// Answers true only when a connectable target exists, the object has side-filler equipment
        /// or is a corner or panel with equipment, and at least one side is free. This is not a
        /// pure query: CanPlaceBefore and CanPlaceAfter remove links to neighbours that have no
        /// room object in the room.
        /// </summary>
        public bool HasConnectableCabinet()
        {
            if (EffectiveRoom == null)
                return false;

            IDMObjectData roomObjectIDMData = RoomObject.SanitaryObject as IDMObjectData;
            if (roomObjectIDMData == null)
                return false;

            RoomObject current = FindCurrentCabinet(roomObjectIDMData.IDMObject);
            if (current == null)
                return false;

            IDMObject idmObject = roomObjectIDMData.IDMObject;
            IDMObject current_idmObject = ((IDMObjectData)current.SanitaryObject).IDMObject;

            bool hasSideFiller = HasSideFillerEquipment(idmObject);
            bool isCornerOrPanel = IsCornerOrPanelWithEquipment(idmObject);

            if (hasSideFiller || isCornerOrPanel)
            {
                // Corner or panel objects check neighbours linked under IDM_TOP; side fillers
                // check neighbours linked under IDM_FURNITURE.
                IDMTypeKeys key = isCornerOrPanel ? IDMTypeKeys.IDM_TOP : IDMTypeKeys.IDM_FURNITURE;

                if (CanPlaceBefore(current, key))
                    return true;

                if (CanPlaceAfter(current, key))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the command that was performed, or DoNothing when nothing could be placed. The
        /// after side returns from its right-handed and corner branches in every case. Its plain
        /// branch falls through to the before side only when FitToWall rejects the placement.
        /// </summary>
        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
                return DoNothing;

            IDMObjectData roomObjectIDMData = RoomObject.SanitaryObject as IDMObjectData;
            if (roomObjectIDMData == null)
                return DoNothing;

            IDMObject idmObject = roomObjectIDMData.IDMObject;
            IDMTypeKeys idmObject_baseType = idmObject.BaseType;

            // The lamp path is taken only without a fixed target. If DoTopLampsCommand finds
            // neither matching objects nor hobs and returns null, normal cabinet connection
            // continues.
            if (EffectiveRoom != null && m_current == null)
            {
                if ((idmObject.HasEquipment(IDMEquipmentTypes.TYPE_PLUMBING) && idmObject_baseType == IDMTypeKeys.IDM_HOB) ||
                    (idmObject.HasEquipment(IDMEquipmentTypes.TYPE_LAMP) && IsCornerOrPanelWithEquipment(idmObject)))
                {
                    Command command = DoTopLampsCommand();
                    if (command != null)
                        return command;
                }
            }

            // A fixed target skips the search. Otherwise the room's current object, or the first
            // suitable member of its group, becomes the target.
            RoomObject current = m_current ?? FindCurrentCabinet(idmObject);

            if (current != null)
            {
                IDMObject current_idmObject = ((IDMObjectData)current.SanitaryObject).IDMObject;
                bool currentHasSideFiller = HasSideFillerEquipment(current_idmObject);

                // Uses IDM_TOP links when either the target or the new object is a corner or panel
                // with equipment, so neighbour checks and placement agree on the link kind.
                IDMTypeKeys key = (IsCornerOrPanelWithEquipment(current_idmObject) || IsCornerOrPanelWithEquipment(idmObject))
                    ? IDMTypeKeys.IDM_TOP : IDMTypeKeys.IDM_FURNITURE;

                if (m_bottom && CanPlaceAfter(current, key))
                {
                    IDMWorktopObject worktop = null;
                    // The worktop is looked up only for non-drawer targets with side fillers. The
                    // kitchen worktop type is preferred when the target supports it, and the
                    // default type is used otherwise.
                    if (currentHasSideFiller && current_idmObject.BaseType != IDMTypeKeys.IDM_DRAWER)
                    {
                        IDMWorktopObject.WorktopTypes worktopType = IDMGeometryBuilder.Instance.GetSupportedWorktopTypes(current_idmObject).Contains(
                            IDMWorktopObject.WorktopTypes.TYPE_KITCHEN) ?
                            IDMWorktopObject.WorktopTypes.TYPE_KITCHEN : IDMWorktopObject.WorktopTypes.TYPE_DEFAULT;
                        worktop = IDMDatabaseBuilder.GetWorktop(current_idmObject, worktopType);

                    }
                    // The room object carrying that worktop. Only the plain-shape branch below
                    // reads it.
                    RoomObject roomObject_Copy = FindRoomObjectForIdm(EffectiveRoom, worktop);

                    // On this side the panel's thickness parameter is taken from the target's
                    // right carcase thickness.
                    AdjustPanelThickness(idmObject, current_idmObject, true);
                    // For a right-handed target the anchor is its (width, depth) corner and the
                    // object turns +90 degrees. For example, width 600 and depth 560 give local
                    // point (600, 560) before the matrix maps it to room coordinates.
                    if (IsRightHandedCarcaseShape(current_idmObject))
                    {
                        AffineTransform matrix = current.GetMatrix2D();

                        double carcaseWidth = GetCarcaseWidth(current_idmObject);
                        double carcaseDepth = GetCarcaseDepth(current_idmObject);
                        Point2D point = matrix.Transform(new Point2D(carcaseWidth, carcaseDepth));

                        AbstractConnector connector;

                        // A default-type worktop deeper than the carcase moves the anchor out to
                        // the worktop's edge. With depth 560 and a worktop depth of 600, the
                        // anchor becomes (600, 600).
                        if (worktop != null && worktop.WorktopType == IDMWorktopObject.WorktopTypes.TYPE_DEFAULT)
                        {
                            double worktopDepth = GetCarcaseDepth(worktop);
                            if (worktopDepth > carcaseDepth)
                            {
                                point = matrix.Transform(new Point2D(carcaseWidth, worktopDepth));
                            }
                        }


                        // A target that is not on a wall side face gets a copy of its own
                        // connector kind through PlaceNextTo. Otherwise the object snaps to
                        // whichever room connector lies nearest the anchor.
                        if (current.Connector as SideFaceConnector == null)
                        {
                            PlaceNextTo(current, point, 90);
                            if (FitToWall(RoomObject, false))
                                return new AddRoomObjectCommand(RoomObject, RoomObject.Connector).Perform();

                            return DoNothing;
                        }
                        else
                        {
                            connector = ConnectorUtil.GetNearestConnector(EffectiveRoom, null, point, null, false, 0, true);
                            if (connector != null)
                            {
                                RoomObject.Connector = connector;

                                // The global pose is set first. The new connector's local location
                                // and rotation are then copied from the object's resulting
                                // Location and Angle.
                                RoomObject.GlobalConnector.Location = new Priteza.Geom3D.Point3D(point, idmObject.GetMountingHeight());
                                RoomObject.GlobalConnector.RotationZ = current.GlobalConnector.RotationZ + 90;

                                RoomObject.Connector.Location = RoomObject.Location;

                                RoomObject.Connector.RotationZ = RoomObject.Angle;
                            }
                            else
                            {
                                // No connector was found near the anchor, so the object keeps the
                                // target's connector kind, as in the non-side-face case.
                                PlaceNextTo(current, point, 90);
                            }

                            if (FitToWall(RoomObject, false))
                                return new AddRoomObjectCommand(RoomObject, RoomObject.Connector).Perform();

                            return DoNothing;
                        }
                    }
                    else if (IsCornerShape(idmObject) && !IsRightHandedCarcaseShape(idmObject))
                    {
                        AffineTransform matrix = current.GetMatrix2D();
                        Point2D point1 = matrix.Transform(new Point2D(
                            current_idmObject.GetCarcaseWidth() + idmObject.Thickness, 0));
                        Point2D point2 = matrix.Transform(new Point2D(
                            current_idmObject.GetCarcaseWidth() + idmObject.Thickness, idmObject.Width / 2));
                        AbstractConnector connector = ConnectorUtil.GetNearestConnector(EffectiveRoom, null,
                             point2, null, false, 0, true);

                        if (connector != null)
                        {
                            RoomObject.Connector = connector;

                            RoomObject.GlobalConnector.Location = new Priteza.Geom3D.Point3D(point1, idmObject.GetMountingHeight());
                            RoomObject.GlobalConnector.RotationZ = current.GlobalConnector.RotationZ + 90;

                            RoomObject.Connector.Location = RoomObject.Location;

                            RoomObject.Connector.RotationZ = RoomObject.Angle;
                        }
                        else
                        {
                            PlaceNextTo(current, point1, 90);
                        }

                        if (FitToWall(RoomObject, false))
                            return new AddRoomObjectCommand(RoomObject, RoomObject.Connector).Perform();

                        return DoNothing;
                    }
                    else
                    {
                        // The plain case places the object at the target's carcase width along its
                        // X axis, with no extra rotation.
                        AffineTransform matrix = current.GetMatrix2D();

                        double shift = GetCarcaseWidth(current_idmObject);
                        Point2D point = matrix.Transform(new Point2D(shift, 0.0));

                        // If the worktop's far end lies beyond the carcase end, the object starts
                        // at the worktop end instead. With the carcase end at x 600 and the
                        // worktop end at 650, the vector from worktop end to anchor is (-50, 0),
                        // its dot with X is negative, and the anchor moves to 650.
                        if (worktop != null && roomObject_Copy != null)
                        {
                            double worktopWidth = GetCarcaseWidth(worktop);
                            Point2D roomObject_Copy_Point = roomObject_Copy.GetMatrix2D().Transform(new Point2D(worktopWidth, 0));
                            Vector2D directionX = matrix.Transform(Vector2D.OrtX);
                            if ((new Vector2D(roomObject_Copy_Point, point)) * directionX < 0)
                                point = roomObject_Copy_Point;
                        }

                        PlaceNextTo(current, point, 0);

                        // Filler pieces are handed to PlaceAgainstConnectorCommand, which runs
                        // with undo, instead of being fitted to the wall. This side passes true,
                        // and the before side passes null.
                        if (idmObject.TypeKeyClass == IDMTypeKeyClass.TYPE_KEY_FILLER)
                        {
                            return new PlaceAgainstConnectorCommand("Connect side panel",
                                current, roomObjectIDMData, RoomObject.Connector, true).InvokeWithUndo(true);
                        }

                        // If FitToWall rejects the placement, execution continues to the before
                        // side.
                        if (FitToWall(RoomObject, false))
                            return new AddRoomObjectCommand(RoomObject, RoomObject.Connector).Perform();
                    }
                }

                // The before side uses the target's left carcase thickness and prefers a left-type
                // worktop.
                if (m_top && CanPlaceBefore(current, key))
                {
                    AdjustPanelThickness(idmObject, current_idmObject, false);
                    IDMWorktopObject worktopForTop = null;
                    if (currentHasSideFiller && current_idmObject.BaseType != IDMTypeKeys.IDM_DRAWER)
                    {
                        IDMWorktopObject.WorktopTypes worktopType = IDMGeometryBuilder.Instance.GetSupportedWorktopTypes(current_idmObject).Contains(
                            IDMWorktopObject.WorktopTypes.TYPE_LEFT) ?
                            IDMWorktopObject.WorktopTypes.TYPE_LEFT : IDMWorktopObject.WorktopTypes.TYPE_DEFAULT;
                        worktopForTop = IDMDatabaseBuilder.GetWorktop(current_idmObject, worktopType);
                    }

                    RoomObject roomObject_Copy = FindRoomObjectForIdm(EffectiveRoom, worktopForTop);

                    // For a corner target that is not right-handed, the object goes along the
                    // target's Y axis and is turned -90 degrees. With depth 560 and new width 400,
                    // the anchor is local (0, 960).
                    if (IsCornerShape(current_idmObject) && !IsRightHandedCarcaseShape(current_idmObject))
                    {
                        AffineTransform matrix = current.GetMatrix2D();
                        double depth = GetCarcaseDepth(current_idmObject);
                        double width = GetCarcaseWidth(idmObject);

                        Point2D point = matrix.Transform(new Point2D(0.0, depth + width));

                        // A deeper default worktop moves the anchor too: worktop depth 600 and
                        // width 400 give (0, 1000).
                        if (worktopForTop != null && worktopForTop.WorktopType == IDMWorktopObject.WorktopTypes.TYPE_DEFAULT)
                        {
                            double worktopDepth = GetCarcaseDepth(worktopForTop);
                            if (worktopDepth > depth)
                            {
                                point = matrix.Transform(new Point2D(0.0, worktopDepth + width));
                            }
                        }

                        if (current.Connector as SideFaceConnector == null)
                        {
                            PlaceNextTo(current, point, -90);
                            // Passing true to FitToWall measures free length from the object's far
                            // end and shifts the object when it is shortened.
                            if (FitToWall(RoomObject, true))
                                return new AddRoomObjectCommand(RoomObject, RoomObject.Connector).Perform();
                            return DoNothing;
                        }
                        else
                        {
                            AbstractConnector connector = ConnectorUtil.GetNearestConnector(EffectiveRoom, null, point, null,
                                false, 0, true);
                            if (connector != null)
                            {
                                RoomObject.Connector = connector;

                                RoomObject.GlobalConnector.Location = new Priteza.Geom3D.Point3D(point, idmObject.GetMountingHeight());
                                RoomObject.GlobalConnector.RotationZ = current.GlobalConnector.RotationZ - 90;

                                RoomObject.Connector.Location = RoomObject.Location;

                                RoomObject.Connector.RotationZ = RoomObject.Angle;
                            }
                            else
                            {
                                PlaceNextTo(current, point, -90);
                            }

                            if (FitToWall(RoomObject, true))
                                return new AddRoomObjectCommand(RoomObject, RoomObject.Connector).Perform();

                            return DoNothing;
                        }
                    }
                    else
                    {
                        AffineTransform matrix = current.GetMatrix2D();

                        // The plain before case places the object one new-object width in front of
                        // the target's origin. When a worktop object lies at a smaller global X
                        // than the target, the gap is added. For example, w 400, target X 1000 and
                        // worktop X 900 give w 500 and local anchor (-500, 0).
                        double w = GetCarcaseWidth(idmObject);
                        if (worktopForTop != null && roomObject_Copy != null)
                        {
                            if (current.Location.X > roomObject_Copy.Location.X)
                                w = w + (current.Location.X - roomObject_Copy.Location.X);
                        }
                        Point2D point = matrix.Transform(new Point2D(-w, 0.0));

                        PlaceNextTo(current, point, 0);

                        if (idmObject.TypeKeyClass == IDMTypeKeyClass.TYPE_KEY_FILLER)
                        {
                            return new PlaceAgainstConnectorCommand("Connect side panel",
                                current, roomObjectIDMData, RoomObject.Connector, null).InvokeWithUndo(true);
                        }
                        if (FitToWall(RoomObject, true))
                            return new AddRoomObjectCommand(RoomObject, RoomObject.Connector).Perform();
                    }
                }
            }

            return DoNothing;
        }


        /// <summary>
        /// Fails when a neighbour linked under key on the non-right side still has a room object.
        /// Links whose objects are gone are removed before the query repeats. Corner targets use
        /// the depth and width tests below. Other targets pass unless they sit on a side face, are
        /// within 10 degrees of unrotated, and leave less than 5 units of wall past their end.
        /// </summary>
        bool CanPlaceAfter(RoomObject ro, IDMTypeKeys key)
        {
            IDMObject cabinet = ((IDMObjectData)ro.SanitaryObject).IDMObject;

            IDMObject left;
            for (left = cabinet.GetConnectedCabinet(key, false);
                left != null && left != cabinet;
                left = cabinet.GetConnectedCabinet(key, false))
            {
                if (FindRoomObjectForIdm(EffectiveRoom, left) != null)
                    return false;

                // The link to a neighbour with no room object is dropped from the cabinet's
                // right-side list before asking again.
                cabinet.ConnectedToRightSideObjects.Remove(left);
            }

            if (IsCornerShape(cabinet))
            {
                IDMObject right;
                for (right = cabinet.GetConnectedCabinet(key, true);
                    right != null && right != cabinet;
                    right = cabinet.GetConnectedCabinet(key, true))
                {
                    // For corner cabinets, a live neighbour on the other side makes this side
                    // count as placeable.
                    if (FindRoomObjectForIdm(EffectiveRoom, right) != null)
                        return true;

                    cabinet.ConnectedToLeftSideObjects.Remove(right);
                }


                // Each total depth is carcase thickness plus shift Y plus virtual depth. If the
                // target and new object differ by under 1 unit, the side is accepted at once.
                double targetThickness = cabinet.GetCarcaseThickness();

                Vector2D cabinetShift = IDMGeometryBuilder.Instance.GetCabinetShift(cabinet);
                double cabinetDepth = targetThickness + cabinetShift.Y + IDMGeometryBuilder.Instance.GetVirtualDepth(cabinet);
                IDMObject roomObjectCabinet = RoomObject.SanitaryObject.GetIDMObjectData().IDMObject;
                double roomObjectDepth = roomObjectCabinet.GetCarcaseThickness();
                Vector2D roomObjectShift = IDMGeometryBuilder.Instance.GetCabinetShift(roomObjectCabinet);
                roomObjectDepth += roomObjectShift.Y;
                roomObjectDepth += IDMGeometryBuilder.Instance.GetVirtualDepth(roomObjectCabinet);
                double angleDepth = Math.Abs(cabinetDepth - roomObjectDepth);

                if (angleDepth < 1)
                    return true;

                // Width comes from shape parameter b1, or b minus b1 for shape 18, plus the new
                // object's shift X and the target's virtual width. For example, depths 600 and 560
                // give a difference of 40. A width of 900 gives |900 - 560| = 340, so 40 <= 340
                // returns true.
                double cabinetWidth = IDMCarcaseBasicShape.GetShapeParameter(cabinet, "b1", -1);
                if (cabinet.CarcaseShapeNumber == "18")
                {
                    cabinetWidth = IDMCarcaseBasicShape.GetShapeParameter(cabinet, "b", -1) - cabinetWidth;
                }
                cabinetWidth += roomObjectShift.X;
                cabinetWidth += IDMGeometryBuilder.Instance.GetVirtualWidth(cabinet);
                double roomObjecWidth = Math.Abs(cabinetWidth - roomObjectDepth);

                return angleDepth <= roomObjecWidth;
            }


            // Targets rotated by more than 10 degrees in either direction, or not on a side face,
            // skip the wall-end test.
            if (Math.Abs(ro.Angle) > 10)
                return true;

            SideFaceConnector connector = ro.Connector as SideFaceConnector;
            if (connector == null)
                return true;

            // The target's end position along the wall is its connector X plus its carcase width.
            // With wall length 3000, connector X 2400 and width 600, the remainder is 0, which is
            // under 5, so the side is refused.
            double roomLocationX = connector.Location.X + GetCarcaseWidth(cabinet);
            if (connector.Length - roomLocationX < 5)
                return false;

            return true;
        }

        /// <summary>
        /// Mirrors CanPlaceAfter for the other side. It fails on a live neighbour linked on the
        /// right side. Corner targets, rotated targets and targets not on a side face pass.
        /// Otherwise the target's Location.X must be at least 5, so there is room before its start.
        /// </summary>
        bool CanPlaceBefore(RoomObject ro, IDMTypeKeys key)
        {
            IDMObject cabinet = ((IDMObjectData)ro.SanitaryObject).IDMObject;
            for (IDMObject right = cabinet.GetConnectedCabinet(key, true);
                right != null && right != cabinet;
                right = cabinet.GetConnectedCabinet(key, true))
            {
                if (FindRoomObjectForIdm(EffectiveRoom, right) != null)
                    return false;

                cabinet.ConnectedToLeftSideObjects.Remove(right);
            }

            if (IsCornerShape(cabinet))
                return true;

            if (Math.Abs(ro.Angle) > 10)
                return true;

            SideFaceConnector connector = ro.Connector as SideFaceConnector;
            if (connector == null)
                return true;

            double roomLocationX = ro.Location.X;
            if (roomLocationX < 5)
                return false;

            return true;
        }
        /// <summary>
        /// Shape numbers are compared as strings, and only these three count as corner shapes in
        /// this class.
        /// </summary>
        bool IsCornerShape(IDMObject idmObject)
        {
            if (idmObject.CarcaseShapeNumber == "27") return true;
            if (idmObject.CarcaseShapeNumber == "20") return true;
            if (idmObject.CarcaseShapeNumber == "18") return true;
            return false;
        }
        /// <summary>
        /// Copies the target's connector so the new object keeps the same kind of attachment.
        /// Global location and rotation are set first. The connector's local location is that
        /// global point mapped back through the inverse of the target connector's matrix. Mounting
        /// height is reset to the object's default last, replacing the target's height used above.
        /// </summary>
        void PlaceNextTo(RoomObject current, Point2D basePoint, double angle = 0)
        {
            AbstractConnector connector = current.Connector.Copy();

            RoomObject.GlobalConnector.Location = new Priteza.Geom3D.Point3D(basePoint, current.GlobalMountingHeight);
            RoomObject.GlobalConnector.RotationZ = current.GlobalConnector.RotationZ + angle;

            connector.Location = current.Connector.Matrix.Inverse.Transform(RoomObject.GlobalConnector.Location);
            connector.RotationZ = current.Connector.RotationZ + angle;

            RoomObject.Connector = connector;
            RoomObject.MountingHeight = RoomObject.GetDefaultMountingHeight();
        }
        /// <summary>
        /// An ungrouped current object qualifies only if it is an IDM object accepted by
        /// CanConnectTo. For a grouped one, the first group member that is IDM, passes
        /// IsSupportedCabinet and is accepted by CanConnectTo is returned, in group order. Returns
        /// null when the room has no current object.
        /// </summary>
        RoomObject FindCurrentCabinet(IDMObject thisObj)
        {
            RoomObject current = EffectiveRoom.CurrentRoomObject;
            if (current == null)
                return null;

            if (current.Group == null)
            {
                if (current.SanitaryObject == null ||
                    current.SanitaryObject.DatabaseType != Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes.IDM)
                    return null;

                if (CanConnectTo(thisObj, current))
                    return current;

                return null;
            }

            foreach (RoomObject room in current.Group.RoomObjects)
            {
                if (room.SanitaryObject == null ||
                    room.SanitaryObject.DatabaseType != Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes.IDM ||
                    IsSupportedCabinet(((IDMObjectData)room.SanitaryObject).IDMObject) == false)
                    continue;

                if (CanConnectTo(thisObj, room))
                    return room;
            }
            return null;
        }


        /// <summary>
        /// Tests whether thisObj may be attached to the given room object. A drawer next to a
        /// corner or panel with equipment is treated as a top. Side fillers need a partner that
        /// also has side fillers and is not linked to furniture on both sides. Tops and plumbing
        /// accept tops, plumbing, drawers, or hobs with lamps or plumbing. Hobs with lamps or
        /// plumbing accept only tops or plumbing, and hobs with dryers accept drawers or furniture.
        /// All other combinations return false.
        /// </summary>
        bool CanConnectTo(IDMObject thisObj, RoomObject room)
        {
            IDMTypeKeys thisObj_baseType = thisObj.BaseType;
            // Callers pass only IDM room objects, so an IDM object is expected here.
            IDMObject roomObj = room.SanitaryObject?.GetIDMObjectData()?.IDMObject;
            IDMTypeKeys roomObj_baseType = roomObj.BaseType;

            if (thisObj_baseType == IDMTypeKeys.IDM_DRAWER && IsCornerOrPanelWithEquipment(roomObj))
            {
                thisObj_baseType = IDMTypeKeys.IDM_TOP;
            }
            else if (HasSideFillerEquipment(thisObj))
            {
                IDMObject right = roomObj.GetConnectedCabinet(IDMTypeKeys.IDM_FURNITURE, true);
                IDMObject left = roomObj.GetConnectedCabinet(IDMTypeKeys.IDM_FURNITURE, false);
                if (right != null && left != null)
                {
                    return false;
                }
                return HasSideFillerEquipment(roomObj);
            }


            if (thisObj_baseType == IDMTypeKeys.IDM_TOP || thisObj_baseType == IDMTypeKeys.IDM_PLUMBING)
            {
                if (roomObj_baseType == IDMTypeKeys.IDM_TOP || roomObj_baseType == IDMTypeKeys.IDM_PLUMBING)
                    return true;
                if (roomObj_baseType == IDMTypeKeys.IDM_DRAWER)
                    return true;
                if (roomObj_baseType == IDMTypeKeys.IDM_HOB)
                {
                    if (roomObj.HasEquipmentsAny(new List<IDMEquipmentTypes>() { IDMEquipmentTypes.TYPE_LAMP, IDMEquipmentTypes.TYPE_PLUMBING }))
                    {
                        return true;
                    }
                }
                return false;
            }

            if (thisObj_baseType == IDMTypeKeys.IDM_HOB)
            {
                if (thisObj.HasEquipmentsAny(new List<IDMEquipmentTypes>() { IDMEquipmentTypes.TYPE_LAMP, IDMEquipmentTypes.TYPE_PLUMBING }))
                {
                    if (roomObj_baseType == IDMTypeKeys.IDM_TOP || roomObj_baseType == IDMTypeKeys.IDM_PLUMBING)
                    {
                        return true;
                    }
                    return false;
                }
            }

            // Reached only by hobs without lamp or plumbing equipment, so a hob that has both
            // lamps and dryers is judged by the rule above.
            if (thisObj_baseType == IDMTypeKeys.IDM_HOB)
            {
                if (thisObj.HasEquipmentsAny(new List<IDMEquipmentTypes>() { IDMEquipmentTypes.TYPE_DRYER }))
                {
                    if (roomObj_baseType == IDMTypeKeys.IDM_DRAWER || roomObj_baseType == IDMTypeKeys.IDM_FURNITURE)
                    {
                        return true;
                    }
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a segment from the object's global origin along its X axis, one carcase width
        /// long. Mural segments in the object's height range and wall-face segments are crossed
        /// with it. Returns the distance from the reference end to the nearest crossing, or the
        /// full width when nothing crosses. For example, width 600, a wall crossed 450 from the
        /// origin and top false give 450.
        /// </summary>
        double GetFreeLength(Room room, RoomObject roomObject, bool top)
        {
            IDMObject idmObject = roomObject.SanitaryObject.GetIDMObjectData().IDMObject;

            double idmObject_width = GetCarcaseWidth(idmObject);
            AffineTransform matrix = roomObject.GetMatrix2D();
            Point2D location = roomObject.GlobalConnector.Location.ToPointXY();

            Point2D end = matrix.Transform(new Point2D(idmObject_width, 0));
            Vector2D roomDirection = new Vector2D(location, end);
            Segment2D roomSegment = new Segment2D(location, end);

            double roomZ = roomObject.GlobalConnector.Location.Z;
            double roomHeight = roomZ + roomObject.Height;

            SideFaceConnector sideFaceConnector = roomObject.Connector as SideFaceConnector;
            Construction construction = null;
            if (sideFaceConnector != null)
            {
                construction = sideFaceConnector.Face.Construction;
            }

            // ************* Список линий
            List<Segment2D> segments = new List<Segment2D>();
            Point2D refPoint;

            foreach (Priteza.Datamodel.Architect.Murals.Mural mural in room.Murals)
            {
                if (mural != construction)
                {
                    // как в DimensionsBuilder
                    segments.AddRange(DimensionsBuilder.GetSegments(
                        mural, roomZ, roomHeight, null));
                }
            }

            foreach (Priteza.Datamodel.Architect.ConstructionFace face in room.WallFaces)
            {
                // Faces of the construction the object hangs on are skipped, unless its side-face
                // connector is rotated by 5 degrees or more.
                if (face.Construction != construction || Math.Abs(sideFaceConnector.RotationZ) >= 5)
                {
                    segments.Add(new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint));
                }
            }

            // *************** Определение ключевых точек
            List<Point2D> points = new List<Point2D>();
            foreach (Segment2D segment in segments)
            {
                Point2D intersection = Point2D.NaN;
                if (roomSegment.CrossedWith(segment, out intersection, true))
                {
                    points.Add(intersection);
                }
            }

            // top measures from the far end and otherwise from the origin, so the nearest crossing
            // is taken relative to that end.
            refPoint = top ? end : location;
            SortByDistance(points, refPoint);

            if (points.Count > 0)
            {
                return refPoint.Distance(points[0]);
            }

            return idmObject_width;
        }


        /// <summary>
        /// Sorts in place, nearest first, by distance to p.
        /// </summary>
        void SortByDistance(List<Point2D> ps, Point2D p)
        {
            if (ps.Count == 0)
                return;

            ps.Sort(delegate (Point2D first, Point2D second)
            {
                return p.Distance(first).CompareTo(p.Distance(second));
            });
        }

        /// <summary>
        /// Applies only to joiner-type, joiner-type-L or custom objects whose profile has a t_v
        /// shape parameter. It sets t_v to the owner's right carcase thickness when top is true and
        /// its left thickness otherwise. The geometry cache is cleared and the 3D object
        /// invalidated so the change shows.
        /// </summary>
        void AdjustPanelThickness(IDMObject roomObjectIDM, IDMObject ownerIDM, bool top)
        {
            if (roomObjectIDM == null || roomObjectIDM.TypeKeyClass != IDMTypeKeyClass.TYPE_KEY_JOINERTYPE &&
                roomObjectIDM.TypeKeyClass != IDMTypeKeyClass.TYPE_KEY_JOINERTYPEL && roomObjectIDM.BaseType != IDMTypeKeys.IDM_CUSTOM)
                return;

            if (roomObjectIDM.BasicProfile == null)
                return;

            if (roomObjectIDM.BasicProfile.ShapeParameters == null)
                return;

            if (!roomObjectIDM.BasicProfile.ShapeParameters.ContainsKey("t_v"))
                return;

            double thickness = top ? ownerIDM.GetCarcaseThicknessRight() : ownerIDM.GetCarcaseThicknessLeft();
            roomObjectIDM.BasicProfile.SetShapeParameters("t_v", thickness, false);


            roomObjectIDM.ClearGeometryCache();

            if (RoomObject != null)
                RoomObject.InvalidateObject3D();
        }

        /// <summary>
        /// Only joiner-type objects with a profile are checked, and all others are accepted
        /// unchanged. A free length under 1 rejects the placement. An overhang under 0.5 is
        /// accepted. Otherwise the b parameter is set to the free length, and with top the object
        /// moves forward by the overhang. For example, width 600 and free length 450 give b = 450
        /// and a shift of 150.
        /// </summary>
        bool FitToWall(RoomObject roomObject, bool top)
        {
            IDMObject roomObjectIDM = roomObject.SanitaryObject.GetIDMObjectData().IDMObject;

            if (roomObjectIDM.TypeKeyClass != IDMTypeKeyClass.TYPE_KEY_JOINERTYPE)
                return true;

            if (roomObjectIDM.BasicProfile == null)
                return true;

            double idmObject_width = GetCarcaseWidth(roomObjectIDM);

            // Free length is always measured for the private RoomObject, which every caller passes
            // as roomObject.
            double distToWall = GetFreeLength(EffectiveRoom, RoomObject, top);

            if (distToWall < 1)
                return false;

            double deltax = idmObject_width - distToWall;

            if (deltax < 0.5)
                return true;

            roomObjectIDM.BasicProfile.SetShapeParameters("b", distToWall, false);

            roomObjectIDM.ClearGeometryCache();

            RoomObject.InvalidateObject3D();

            if (top)
            {
                Vector2D direction;
                // Angle is held in degrees, so it is converted to radians before rotating the unit
                // X vector.
                direction = Vector2D.OrtX.Rotate(roomObject.Angle * Math.PI / 180);
                roomObject.Location += new Priteza.Geom3D.Vector3D(deltax * direction, 0);
            }
            return true;
        }

        /// <summary>
        /// Uses the cabinet shift X as the extra width, or the virtual width when the shift is
        /// under 0.1, and adds the carcase width. For example, shift 0, virtual width 18 and
        /// carcase 600 give 618.
        /// </summary>
        double GetCarcaseWidth(IDMObject idmObject)
        {
            double idmObject_width = IDMGeometryBuilder.Instance.GetCabinetShift(idmObject).X;

            if (idmObject_width < 0.1)
            {
                idmObject_width = IDMGeometryBuilder.Instance.GetVirtualWidth(idmObject);
            }

            return idmObject_width + idmObject.GetCarcaseWidth();
        }

        /// <summary>
        /// Same pattern along Y: the shift Y, or the virtual depth when the shift is under 0.1,
        /// plus shape parameter t.
        /// </summary>
        double GetCarcaseDepth(IDMObject idmObject)
        {
            double idmObject_depth = IDMGeometryBuilder.Instance.GetCabinetShift(idmObject).Y;
            if (idmObject_depth < 0.1)
            {
                idmObject_depth = IDMGeometryBuilder.Instance.GetVirtualDepth(idmObject);
            }
            return idmObject_depth + IDMCarcaseBasicShape.GetShapeParameter(idmObject, "t", -1);
        }

        /// <summary>
        /// Has two modes. If plumbed hobs or lamp tops exist, each is removed and replaced by a
        /// fresh clone of RoomObject centred on it, and those commands are performed and collected.
        /// Otherwise an instance is added centred over each hob. A single add is invoked with undo
        /// on its own, several are invoked together, and null is returned when there is nothing to
        /// add.
        /// </summary>
        Command DoTopLampsCommand()
        {

            List<RoomObject> topPlumbing = GetTopPlumbing();
            CumulativeCommand command1;
            if (topPlumbing.Count > 0)
            {
                // The snapshot is cloned again for each replacement, so every replacement is a
                // separate object.
                RoomObject roomObjectBase = (RoomObject)RoomObject.DeepClone();
                CumulativeCommand command = new CumulativeCommand(CommandsStrings.CREATE_ROOM_OBJECT);
                for (int i = 0; i < topPlumbing.Count; i++)
                {
                    RoomObject roomObject = topPlumbing[i];
                    AbstractConnector abstractConnector = roomObject.Connector.Copy();
                    Vector2D vector2D = Vector2D.OrtX.Rotate(roomObject.Connector.RotationZ * Math.PI / 180);
                    // Keeps the replacement centred on the old object. Old width 900 and new width
                    // 600 move the connector 150 along the old connector's X direction.
                    Point2D p = roomObject.Location.ToPointXY() +
                    (roomObject.Width - RoomObject.Width) / 2 * vector2D;
                    abstractConnector.Location = new Priteza.Geom3D.Point3D(p, abstractConnector.Location.Z);


                    // A lamp top in a group takes its whole group with it. Any other match is
                    // removed on its own.
                    if (roomObject.SanitaryObject.GetIDMObjectData().IDMObject.BaseType == IDMTypeKeys.IDM_TOP && roomObject.Group != null)
                    {
                        command.Add(new RemoveGroupCommand(roomObject.Group).Perform());
                    }
                    else
                    {
                        command.Add(new RemoveRoomObjectCommand(roomObject).Perform());
                    }

                    RoomObject roomObject2 = (RoomObject)roomObjectBase.DeepClone();

                    command.Add(new AddRoomObjectCommand(roomObject2, abstractConnector).Perform());
                }
                return command;
            }

            command1 = new CumulativeCommand(CommandsStrings.CREATE_ROOM_OBJECT);
            foreach (RoomObject roomObject in EffectiveRoom.RoomObjects)
            {
                if (roomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject is IDMHobObject)
                {
                    SideFaceConnector sideFaceConnector = roomObject.Connector as SideFaceConnector;
                    if (sideFaceConnector != null)
                    {
                        AbstractConnector abstractConnector = sideFaceConnector.Copy();
                        Vector2D vector2D = Vector2D.OrtX.Rotate(roomObject.Connector.RotationZ * Math.PI / 180);
                        Point2D p = roomObject.Location.ToPointXY() + roomObject.Width / 2 * vector2D;
                        // The side-face connector is placed at X equal to the hob centre's X minus
                        // half the new width, Y 0, rotation 0, at the default mounting height.
                        Priteza.Geom3D.Point3D point3D = new Priteza.Geom3D.Point3D(p.X - RoomObject.Width / 2, 0, RoomObject.GetDefaultMountingHeight());
                        abstractConnector.RotationZ = 0;
                        abstractConnector.Location = point3D;
                        RoomObject roomObject2 = RoomObject;
                        // The first hob uses RoomObject itself. Later hobs get clones with the
                        // global location reset, so no two adds share an instance.
                        if (command1.Commands.Count > 0)
                        {
                            roomObject2 = (RoomObject)RoomObject.DeepClone();
                            roomObject2.GlobalConnector.Location = Priteza.Geom3D.Point3D.Zero;
                        }
                        command1.Add(new AddRoomObjectCommand(roomObject2, abstractConnector));
                    }
                    else
                    {
                        Point2D location = roomObject.GetMatrix2D().Transform(new Point2D(roomObject.Width / 2, 0));
                        AbstractConnector connector = PlacementCommand.FindConnectorAt(location, true, 0);

                        if (connector != null)
                        {
                            // The hob's front centre is mapped into the found connector's frame,
                            // then shifted back by half the new width.
                            Priteza.Geom3D.Point3D pp1 = connector.Matrix.Inverse.Transform(new Priteza.Geom3D.Point3D(location, 0));
                            connector.Location = new Priteza.Geom3D.Point3D(pp1.X - RoomObject.Width / 2, 0, RoomObject.GetDefaultMountingHeight());

                            RoomObject roomObject2 = RoomObject;
                            if (command1.Commands.Count > 0)
                            {
                                roomObject2 = (RoomObject)RoomObject.DeepClone();
                                roomObject2.GlobalConnector.Location = Priteza.Geom3D.Point3D.Zero;
                            }
                            command1.Add(new AddRoomObjectCommand(roomObject2, connector));
                        }
                    }
                }
            }
            if (command1.Commands.Count == 1)
                return command1.Commands[0].InvokeWithUndo();
            else if (command1.Commands.Count != 0)
                return command1.InvokeWithUndo();


            return null;
        }

        /// <summary>
        /// Collects hobs with plumbing equipment and tops with lamp equipment. Base types differ,
        /// so no object is added twice.
        /// </summary>
        List<RoomObject> GetTopPlumbing()
        {
            List<RoomObject> result = new List<RoomObject>();
            foreach (RoomObject roomObject1 in EffectiveRoom.RoomObjects)
            {
                IDMObject idmObject1 = roomObject1.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                if (idmObject1 != null)
                {
                    if (idmObject1.BaseType == IDMTypeKeys.IDM_HOB && idmObject1.HasEquipment(IDMEquipmentTypes.TYPE_PLUMBING))
                    {
                        result.Add(roomObject1);
                    }

                    if (idmObject1.BaseType == IDMTypeKeys.IDM_TOP && idmObject1.HasEquipment(IDMEquipmentTypes.TYPE_LAMP))
                    {
                        result.Add(roomObject1);
                    }
                }
            }

            return result;
        }
    }
}
