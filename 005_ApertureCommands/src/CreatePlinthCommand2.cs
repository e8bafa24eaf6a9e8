/*
 * Creates, resizes, realigns or removes the side plinth of a base or wall cabinet. DoCommand
 * decides what to do from the requested side, the neighbouring base cabinet on that side, the
 * cabinet's mounting height and any existing plinth child. When a neighbour accepts the opposite
 * plinth side, SyncPlinthPair balances the two facing plinths by comparing carcase thicknesses.
 * Otherwise the cabinet is handled alone through AddPlinth or ResizeAndMovePlinth. Every change
 * goes into an UndoCumulativeCommand, so each outcome is undone as one step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Command;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace ApertureCommands
{
  /// <summary>
  /// Undoable command that creates or adjusts one plinth on one side of the cabinet held by
  /// roomObject.
  /// </summary>
  internal class CreatePlinthCommand2 : CabinetPlacementBase
  {
    /// <summary>
    /// Room object of the cabinet; its SanitaryObject must carry IDMObjectData, or the command does
    /// nothing.
    /// </summary>
    private RoomObject roomObject;
    /// <summary>
    /// Side the plinth is requested for; only rightSide and leftSide pick a neighbour cabinet.
    /// </summary>
    private IDMPlinthObject.PlinthSideTypes plinthSide;

    public CreatePlinthCommand2(RoomObject roomObject, IDMPlinthObject.PlinthSideTypes plinthSide)
      : base("Create Plinth")
    {
      this.roomObject = roomObject;
      this.plinthSide = plinthSide;
    }

    protected override Command DoCommand()
    {
      // In the mirrored layout the command makes no change at all.
      if (CabinetPlacementBase.UseMirroredLayout)
        return Command.DoNothing;
      // Both null-conditionals fold a missing room object or a non-IDM sanitary object into the
      // null check below.
      IDMObject iobject = (this.roomObject?.SanitaryObject as IDMObjectData)?.IDMObject;
      if (iobject == null)
        return Command.DoNothing;
      switch (iobject.BaseType)
      {
        case IDMTypeKeys.BaseCabinets:
        case IDMTypeKeys.WallCabinets:
          // A side the cabinet's geometry cannot carry is rejected before any neighbour lookup.
          if (!IDMGeometryBuilder.Instance.GetSupportedPlinthTypes(iobject).Contains<IDMPlinthObject.PlinthSideTypes>(this.plinthSide))
            return Command.DoNothing;
          IDMObject connectedCabinet = (IDMObject) null;
          // The boolean passed to GetConnectedCabinet is true for the left side and false for the
          // right side. Any other side leaves connectedCabinet null.
          if (this.plinthSide == IDMPlinthObject.PlinthSideTypes.rightSide)
            connectedCabinet = iobject.GetConnectedCabinet(IDMTypeKeys.BaseCabinets, false);
          else if (this.plinthSide == IDMPlinthObject.PlinthSideTypes.leftSide)
            connectedCabinet = iobject.GetConnectedCabinet(IDMTypeKeys.BaseCabinets, true);
          // The cabinet is handled alone when no neighbour exists or the neighbour cannot carry
          // the facing plinth (the opposite side). Otherwise control falls through to the pair
          // sync below.
          if (connectedCabinet == null || !IDMGeometryBuilder.Instance.GetSupportedPlinthTypes(connectedCabinet).Contains<IDMPlinthObject.PlinthSideTypes>(this.plinthSide == IDMPlinthObject.PlinthSideTypes.rightSide ? IDMPlinthObject.PlinthSideTypes.leftSide : IDMPlinthObject.PlinthSideTypes.rightSide))
          {
            bool plinthFound = false;
            foreach (IDMObject child in (IEnumerable<IDMObject>) iobject.Children)
            {
              // Only the first plinth child on the requested side is checked, because the loop
              // either breaks or returns there.
              if (child is IDMPlinthObject idmPlinthObject && idmPlinthObject.PlinthSideType == this.plinthSide)
              {
                plinthFound = true;
                // A plinth is kept only while the cabinet sits within ClearanceMargin of the
                // default base-cabinet mounting height. At any other height the existing plinth is
                // removed instead.
                if (Math.Abs(this.roomObject.GlobalMountingHeight - IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting) <= CabinetPlacementBase.ClearanceMargin)
                  break;
                return new RemovePlinthCommand(iobject, idmPlinthObject).InvokeWithUndo(true);
              }
            }
            // Without an existing plinth, a cabinet away from the default mounting height gets
            // none.
            if (Math.Abs(this.roomObject.GlobalMountingHeight - IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting) > CabinetPlacementBase.ClearanceMargin)
              return Command.DoNothing;
            bool isRightSide = this.plinthSide == IDMPlinthObject.PlinthSideTypes.rightSide;
            // For a non-standard carcase, the cabinet's side edge is built from local x = Width
            // (right) or 0 (left), spanning y = 0 to Thickness. It is then moved into room
            // coordinates. If a connected face is found along that edge, no plinth is added.
            if (!CabinetPlacementBase.IsStandardCarcaseShape(iobject))
            {
              AffineTransform matrix2D = this.roomObject.GetMatrix2D();
              Point2D P1 = matrix2D.Transform(new Point2D(isRightSide ? this.roomObject.Width : 0.0, 0.0));
              Point2D P2 = matrix2D.Transform(new Point2D(isRightSide ? this.roomObject.Width : 0.0, this.roomObject.Thickness));
              if (ConnectorsHelper.GetConnectedFace(new Segment2D(P1, P2), 0.0, 201.0, 10.0) != null)
                return Command.DoNothing;
            }
            if (!plinthFound && IDMGeometryBuilder.Instance.GetSupportedPlinthTypes(iobject).Contains<IDMPlinthObject.PlinthSideTypes>(this.plinthSide))
            {
              // A neighbour that cannot take the facing plinth still blocks creation unless it is
              // a window/door cabinet. Creation is blocked when this cabinet's side is no thicker
              // than the neighbour's facing side. Example: this side 19, neighbour facing side 37
              // gives nothing; this side 37, neighbour 19 adds the plinth.
              if (connectedCabinet != null && connectedCabinet.TypeKeyClass != IDMTypeKeyClass.WindowDoorCabinet)
              {
                double neighbourThickness = this.plinthSide == IDMPlinthObject.PlinthSideTypes.leftSide ? connectedCabinet.GetCarcaseThicknessRight() : connectedCabinet.GetCarcaseThicknessLeft();
                if ((this.plinthSide == IDMPlinthObject.PlinthSideTypes.leftSide ? iobject.GetCarcaseThicknessLeft() : iobject.GetCarcaseThicknessRight()) <= neighbourThickness)
                  return Command.DoNothing;
              }
              UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command) this);
              CreatePlinthCommand2.AddPlinth(undoCumulativeCommand, this.roomObject, iobject, this.plinthSide);
              return (Command) undoCumulativeCommand;
            }
            (IDMPlinthObject, RoomObject) valueTuple = CreatePlinthCommand2.FindPlinthAndRoomObject(iobject, this.plinthSide);
            if (valueTuple.Item2 == null)
            {
              UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command) this);
              CreatePlinthCommand2.AddPlinth(undoCumulativeCommand, this.roomObject, iobject, this.plinthSide);
              return (Command) undoCumulativeCommand;
            }
            // Target width is the carcase thickness of the requested side minus 48, reduced
            // further by the shape adjustment below. Example: thickness 66 gives 18 before
            // adjustment.
            double plinthWidth = (this.plinthSide == IDMPlinthObject.PlinthSideTypes.rightSide ? iobject.GetCarcaseThicknessRight() : iobject.GetCarcaseThicknessLeft()) - 48.0;
            double shapeAdjustment = CabinetPlacementBase.AdjustForShapeSide(iobject, valueTuple.Item1.PlinthSideType == IDMPlinthObject.PlinthSideTypes.leftSide, valueTuple.Item2.Thickness);
            UndoCumulativeCommand undoCumulativeCommand1 = new UndoCumulativeCommand((Command) this);
            CreatePlinthCommand2.ResizeAndMovePlinth(undoCumulativeCommand1, this.roomObject, (RoomObject) valueTuple.Item2, valueTuple.Item1, plinthWidth - shapeAdjustment);
            return (Command) undoCumulativeCommand1;
          }
          // Both cabinets can carry facing plinths, so the neighbour's room object is looked up in
          // EffectiveRoom and the pair is balanced together.
          IDMObject connectedCabinet1 = iobject.GetConnectedCabinet(IDMTypeKeys.BaseCabinets, this.plinthSide == IDMPlinthObject.PlinthSideTypes.leftSide);
          if (connectedCabinet1 != null)
          {
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command) this);
            CreatePlinthCommand2.SyncPlinthPair(undoCumulativeCommand, (this.roomObject, iobject), (CabinetPlacementBase.FindRoomObjectForIdm(EffectiveRoom, connectedCabinet1), connectedCabinet1), this.plinthSide);
            return (Command) undoCumulativeCommand;
          }
          return Command.DoNothing;
        default:
          return Command.DoNothing;
      }
    }

    /// <summary>
    /// Returns the cabinet's first plinth child on the given side whose exact object is owned by a
    /// room object in the current room. If that plinth has no room object, the scan moves on to
    /// later children. Returns (null, null) when nothing matches.
    /// </summary>
    internal static (IDMPlinthObject Plinth, RoomObject PlinthRO) FindPlinthAndRoomObject(
      IDMObject cabinet,
      IDMPlinthObject.PlinthSideTypes side)
    {
      foreach (IDMObject child in (IEnumerable<IDMObject>) cabinet.Children)
      {
        if (child is IDMPlinthObject plinthObject && plinthObject.PlinthSideType == side)
        {
          foreach (RoomObject roomObject in (List<RoomObject>) Priteza.Framework.Get.CurRoom.RoomObjects)
          {
            IDMObject idmObject = roomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;
            // Matching is by reference to the same IDM object, not by type or properties.
            if (idmObject != null && idmObject == (IDMObject) plinthObject)
              return (plinthObject, roomObject);
          }
        }
      }
      return ((IDMPlinthObject) null, (RoomObject) null);
    }

    /// <summary>
    /// Places a plinth for the cabinet on the given side and records the placement in command,
    /// including group membership. Returns the new plinth room object, or null when the cabinet has
    /// no connector.
    /// </summary>
    private static RoomObject AddPlinth(
      UndoCumulativeCommand command,
      RoomObject cabinetRo,
      IDMObject idmCabinet,
      IDMPlinthObject.PlinthSideTypes side)
    {
      if (cabinetRo?.Connector == null)
        return (RoomObject) null;
      // The connector is moved and turned to the cabinet's current location and angle before
      // PlacePlinth uses it, so the plinth is placed relative to where the cabinet is now.
      cabinetRo.Connector.Location = cabinetRo.Location;
      cabinetRo.Connector.RotationZ = cabinetRo.Angle;
      (RoomObject plinthRo, AbstractConnector lastInsertedConnector) = SanitaryPlacement.PlacePlinth(cabinetRo, cabinetRo.Connector, idmCabinet, side, (List<IDMEquipmentProxy>) null);
      // The child-removal command is only added, not invoked. The room-object add and the group
      // move are invoked and then inserted.
      command.Add((Command) new RemoveIdmChildCommand(idmCabinet, ((IDMObjectData) plinthRo.SanitaryObject).IDMObject));
      command.Insert(new AddRoomObjectCommand(plinthRo, lastInsertedConnector).InvokeWithUndo(true));
      GroupObject group = cabinetRo.Group;
      // A plinth of a grouped cabinet joins the same group.
      if (group != null)
        command.Insert(new MoveRoomObjectToGroupCommand(plinthRo, group).InvokeWithUndo(true));
      return plinthRo;
    }

    /// <summary>
    /// Width is changed only when it differs by more than 0.5. The plinth is then moved onto its
    /// connector position, unless CreateAlignPlinthCommand reports it already there or cannot find
    /// a connector.
    /// </summary>
    internal static void ResizeAndMovePlinth(
      UndoCumulativeCommand command,
      RoomObject cabinetRo,
      RoomObject plinthRo,
      IDMPlinthObject plinth,
      double width)
    {
      if (Math.Abs(plinthRo.Width - width) > 0.5)
        command.Insert(new SetWidthCommand("Set width", (RoomElement) plinthRo, width).InvokeWithUndo(true));
      Command moveCommand = CreatePlinthCommand2.CreateAlignPlinthCommand(cabinetRo, plinthRo, plinth);
      if (moveCommand == null)
        return;
      command.Insert(moveCommand.InvokeWithUndo(true));
    }

    internal static Command CreateAlignPlinthCommand(
      RoomObject cabinetRo,
      RoomObject plinthRo,
      IDMPlinthObject plinth)
    {
      // The plinth connector location is taken as a cabinet-local 2D point and transformed by the
      // cabinet matrix into room coordinates. The inverse of the plinth's local connector matrix
      // then gives the plinth location that puts its connector on that point.
      AffineTransform matrix2D = cabinetRo.GetMatrix2D();
      AbstractConnector plinthConnector = IDMGeometryBuilder.Instance.GetPlinthConnector(plinth);
      if (plinthConnector == null)
        return (Command) null;
      Point2D PR = plinthConnector.Location.ToPointXY();
      Point2D point2D = matrix2D.Transform(PR);
      Point3D pt_3d = plinthRo.LocalConnectorMatrix.Inverse.Transform(new Point3D(point2D, 0.0));
      // Returns null when the computed location is within 1.0 of the current one, so no redundant
      // move is recorded.
      return !pt_3d.Equals(plinthRo.Location, 1.0) ? (Command) new SetElementLocationCommand("!", (RoomElement) plinthRo, pt_3d) : (Command) null;
    }

    internal static void SyncPlinthPair(
      UndoCumulativeCommand command,
      (RoomObject cabinetRo, IDMObject idmCabinet) cabinet,
      (RoomObject cabinetRo, IDMObject idmCabinet) neighbour,
      IDMPlinthObject.PlinthSideTypes side)
    {
      // The neighbour's plinth faces this cabinet, so it sits on the opposite side.
      IDMPlinthObject.PlinthSideTypes plinthSideType = side == IDMPlinthObject.PlinthSideTypes.leftSide ? IDMPlinthObject.PlinthSideTypes.rightSide : IDMPlinthObject.PlinthSideTypes.leftSide;
      (IDMPlinthObject plinth2, RoomObject plinthRO2) = CreatePlinthCommand2.FindPlinthAndRoomObject(neighbour.idmCabinet, plinthSideType);
      (IDMPlinthObject plinth1, RoomObject plinthRO1) = CreatePlinthCommand2.FindPlinthAndRoomObject(cabinet.idmCabinet, side);
      double neighbourThickness = plinthSideType == IDMPlinthObject.PlinthSideTypes.leftSide ? neighbour.idmCabinet.GetCarcaseThicknessLeft() : neighbour.idmCabinet.GetCarcaseThicknessRight();
      double cabinetThickness = side == IDMPlinthObject.PlinthSideTypes.leftSide ? cabinet.idmCabinet.GetCarcaseThicknessLeft() : cabinet.idmCabinet.GetCarcaseThicknessRight();
      // Thicknesses within 1.0 of each other leave no step, so any plinth on either facing side is
      // removed in one grouped removal. Example: 19 and 19.5 remove both.
      if (Math.Abs(cabinetThickness - neighbourThickness) < 1.0)
      {
        if (plinthRO2 == null && plinthRO1 == null)
          return;
        CumulativeCommand cumulativeCommand = new CumulativeCommand(CommandsStrings.REMOVE_ROOMOBJECT);
        if (plinthRO2 != null)
        {
          cumulativeCommand.Add((Command) new RemoveIdmChildCommand(neighbour.idmCabinet, plinth2));
          cumulativeCommand.Add((Command) new RemoveRoomObjectCommand(plinthRO2));
        }
        if (plinthRO1 != null)
        {
          cumulativeCommand.Add((Command) new RemoveIdmChildCommand(cabinet.idmCabinet, plinth1));
          cumulativeCommand.Add((Command) new RemoveRoomObjectCommand(plinthRO1));
        }
        command.Add(((Command) cumulativeCommand).InvokeWithUndo(true));
      }
      else if (neighbourThickness > cabinetThickness)
      {
        if (plinthRO1 != null)
        {
          CumulativeCommand cumulativeCommand = new CumulativeCommand(CommandsStrings.EDIT);
          cumulativeCommand.Add((Command) new RemoveIdmChildCommand(cabinet.idmCabinet, plinth1));
          cumulativeCommand.Add((Command) new RemoveRoomObjectCommand(plinthRO1));
          command.Add(((Command) cumulativeCommand).InvokeWithUndo(true));
        }
        if (plinthRO2 == null)
        {
          RoomObject plinthRo = CreatePlinthCommand2.AddPlinth(command, neighbour.cabinetRo, neighbour.idmCabinet, plinthSideType);
          // A newly placed plinth is resized and realigned only when its width is more than 1.0
          // off the thickness difference.
          if (plinthRo != null && Math.Abs(plinthRo.Width - (neighbourThickness - cabinetThickness)) > 1.0)
            CreatePlinthCommand2.ResizeAndMovePlinth(command, neighbour.cabinetRo, plinthRo, (IDMPlinthObject) plinthRo.SanitaryObject.GetIDMObjectData().IDMObject, neighbourThickness - cabinetThickness);
        }
        else
        {
          double adjustment = CabinetPlacementBase.AdjustForShapeSide(neighbour.idmCabinet, plinth2.PlinthSideType == IDMPlinthObject.PlinthSideTypes.leftSide, plinthRO2.Thickness);
          double thickness;
          // A positive shape adjustment adds nothing; otherwise the plinth's own Thickness is
          // added to the width.
          if (adjustment > 0.0)
          {
            adjustment = 0.0;
          }
          else
          {
            thickness = plinthRO2.Thickness;
            adjustment = thickness;
          }
          CreatePlinthCommand2.ResizeAndMovePlinth(command, neighbour.cabinetRo, plinthRO2, plinth2, neighbourThickness - cabinetThickness + adjustment);
        }
      }
      else
      {
        // This cabinet is the thicker one, so the neighbour's plinth is removed and this cabinet's
        // plinth takes the difference as its width.
        if (cabinetThickness <= neighbourThickness)
          return;
        if (plinthRO2 != null)
        {
          CumulativeCommand cumulativeCommand = new CumulativeCommand(CommandsStrings.REMOVE_ROOMOBJECT);
          cumulativeCommand.Add((Command) new RemoveIdmChildCommand(neighbour.idmCabinet, plinth2));
          cumulativeCommand.Add((Command) new RemoveRoomObjectCommand(plinthRO2));
          command.Add(((Command) cumulativeCommand).InvokeWithUndo(true));
        }
        if (plinthRO1 != null)
        {
          double adjustment = CabinetPlacementBase.AdjustForShapeSide(cabinet.idmCabinet, plinth1.PlinthSideType == IDMPlinthObject.PlinthSideTypes.leftSide, plinthRO1.Thickness);
          double thickness;
          // Same rule as on the neighbour branch: a positive shape adjustment adds nothing,
          // otherwise the plinth's Thickness is added.
          if (adjustment > 0.0)
          {
            thickness = 0.0;
            adjustment = thickness;
          }
          else
          {
            thickness = plinthRO1.Thickness;
            adjustment = thickness;
          }
          CreatePlinthCommand2.ResizeAndMovePlinth(command, cabinet.cabinetRo, plinthRO1, plinth1, cabinetThickness - neighbourThickness + adjustment);
        }
        else
        {
          RoomObject plinthRo = CreatePlinthCommand2.AddPlinth(command, cabinet.cabinetRo, cabinet.idmCabinet, side);
          // Example: cabinet 37, neighbour 19 means a new plinth is resized to 18 if its placed
          // width is more than 1.0 away from that.
          if (plinthRo != null && Math.Abs(plinthRo.Width - (cabinetThickness - neighbourThickness)) > 1.0)
            CreatePlinthCommand2.ResizeAndMovePlinth(command, cabinet.cabinetRo, plinthRo, (IDMPlinthObject) plinthRo.SanitaryObject.GetIDMObjectData().IDMObject, cabinetThickness - neighbourThickness);
        }
      }
    }
  }
}
