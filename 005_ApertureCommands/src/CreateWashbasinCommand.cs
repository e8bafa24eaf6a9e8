/*
 * Builds an undoable command that adds a new hob-based room object beside an existing room object
 * and moves it into that object's group. Suppose the existing object already has a hob child and
 * is grouped. Then the first sink cabinet in the group with Sink or DishwasherSingleSink equipment
 * is moved out of the group and removed. Otherwise Sink equipment is added to the type key when
 * none of four listed equipment types is present. Once both IDM data objects exist,
 * InsertNewObject builds the new room object from an IDMHobObject. It also computes the new
 * object's connector from the cabinet shift and the copied connector matrix, and queues the add
 * and group commands.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Command = Priteza.Framework.Command.Command;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace ApertureCommands
{
    public class CreateWashbasinCommand : Priteza.Framework.Command.Command
    {
        RoomObject _roomObject;
        Priteza.Datamodel.Architect.SanitaryObjects.ISanitary _newSanitaryObject;

        public CreateWashbasinCommand(string desc, RoomObject ro, Priteza.Datamodel.Architect.SanitaryObjects.ISanitary newSanitaryObject) : base(desc)
        {
            _roomObject = ro;
            _newSanitaryObject = newSanitaryObject;

        }

        protected override Command DoCommand()
        {
            var cmd = new UndoCumulativeCommand(this);
            IDMObjectData idmo = _roomObject?.SanitaryObject?.GetIDMObjectData();
            if (idmo == null)
                return Command.DoNothing;

            IDMObjectData idmoNew = _newSanitaryObject?.GetIDMObjectData();
            if (idmoNew == null)
                return Command.DoNothing;


            // Null when there is no hob child; the group scan is then skipped.
            IDMHobObject existingHobOnTheSameLine = GetHob(idmo.IDMObject);
            bool foundHobObject = false;
            List<IDMEquipmentProxy> eqps = new List<IDMEquipmentProxy>();
            if (_roomObject.Group != null && existingHobOnTheSameLine != null)
            {
                foreach (var other in _roomObject.Group.RoomObjects)
                {
                    IDMObjectData idmoOther = other.SanitaryObject?.GetIDMObjectData();
                    // Only cabinets of the sink-cabinet base type are checked for equipment.
                    if (idmoOther != null && idmoOther.IDMObject.BaseType == IDMTypeKeys.KeySinkCabinet)
                    {
                        if (idmoOther.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Sink, IDMEquipmentTypes.DishwasherSingleSink }))
                        {
                            // The cabinet is moved out of the group before it is removed, and only
                            // the first match is handled.
                            cmd.Insert(new MoveRoomObjectOutOfGroupCommand(other).InvokeWithUndo(true));
                            cmd.Insert(new RemoveRoomObjectCommand(other).InvokeWithUndo(true));
                            foundHobObject = true;
                            break;
                        }
                    }
                }
            }

            // Also reached when the group has no qualifying cabinet; the description switches to
            // the create-room-object text.
            if (foundHobObject==false)
            {
                Description = DralaVan.CommandsStrings.CREATE_ROOM_OBJECT;
                if (idmo.IDMObject.TypeKey.TK_EQUIPMENTS == null)
                {
                    idmo.IDMObject.TypeKey.TK_EQUIPMENTS = new List<IDMTkEquipment>();
                }

                // Any one of these four types blocks the Sink entry. For example, an object that
                // already has a Boiler gets no Sink added.
                if (idmo.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>() { IDMEquipmentTypes.KitchenConnectorSink, IDMEquipmentTypes.Sink, IDMEquipmentTypes.Washing_machine, IDMEquipmentTypes.Boiler }) == false)
                {
                    var eq = new IDMTkEquipment()
                    {
                        TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.Sink
                    };
                    idmo.IDMObject.TypeKey.TK_EQUIPMENTS.Add(eq);

                    IDMHobObject hob = new IDMHobObject(idmo.IDMObject, idmoNew.IDMObject, null);
                    eqps.Add(hob);
                }
                else if (existingHobOnTheSameLine != null)
                {
                    // The existing hob child is reused when the equipment list already covers one
                    // of the four types.
                    eqps.Add(existingHobOnTheSameLine);
                }
            }

            // Runs whether or not a sink cabinet was removed.
            InsertNewObject(cmd, idmo, idmoNew);

            return cmd;
        }

        IDMHobObject GetHob(IDMObject parent)
        {
            foreach (IDMObject child in parent.Children)
            {
                if (child is IDMHobObject)
                    return (IDMHobObject)child;
            }
            return null;
        }

        void InsertNewObject(Priteza.Framework.Command.UndoCumulativeCommand cmd, Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData idmo, Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData idmoNew)
        {
            // A new hob proxy, a separate instance from any built in DoCommand, wraps the new IDM
            // object under the existing one.
            IDMHobObject hob = new IDMHobObject(idmo.IDMObject, idmoNew.IDMObject, null);

            RoomObject roomObjectNew = new RoomObject(new Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData(hob), true);

            roomObjectNew.RefreshOrederNumber();

            // The new connector starts from the existing object's connector via Copy and is then
            // repositioned.
            AbstractConnector connectorNew = _roomObject.Connector.Copy();

            // The cabinet shift is applied on X and Y only. For example, a hob at (100,0,50) with
            // shift (10,20) gives (110,20,50).
            var shiftXY = Priteza.Framework.Sanitary.IDM.IDMGeometryBuilder.Instance.GetCabinetShift(idmo.IDMObject);
            var globalConnectorLocationWithoutShift = hob.Location + shiftXY.X * Priteza.Geom3D.Vector3D.OrtX + shiftXY.Y * Priteza.Geom3D.Vector3D.OrtY;

            DefaultConnector dc = new DefaultConnector()
            {
                Location = globalConnectorLocationWithoutShift
            };

            // locationToReach maps that point through the connector matrix; mapping it back
            // through the inverse gives the X/Y set on the new connector.
            var locationToReach = connectorNew.Matrix.Transform(dc.Location);
            var locationToStart = connectorNew.Matrix.Inverse.Transform(locationToReach);

            // Z stacks the hob's Z on the copied connector's Z. For example, 850 + 50 gives 900.
            var conLoc = new Priteza.Geom3D.Point3D(locationToStart.X, locationToStart.Y, connectorNew.Location.Z + hob.Location.Z);

            connectorNew.Location = conLoc;

            // Takes the mapped X/Y and the new connector's Z, which already includes the hob
            // offset because connectorNew.Location was assigned just above.
            roomObjectNew.GlobalConnector.Location = new Priteza.Geom3D.Point3D(locationToReach.X, locationToReach.Y, connectorNew.Location.Z);

            // The default connector's rotation is added before AlignConnectorRotation matches the
            // new connector to the global connector.
            connectorNew.RotationZ += dc.RotationZ;

            SanitaryPlacement.AlignConnectorRotation(connectorNew, roomObjectNew.GlobalConnector);

            // Queues a RemoveIdmChildCommand for the hob's IDM object under the existing object.
            // The new room object is then added with its connector before it is moved into the
            // group of _roomObject.
            cmd.Add(new RemoveIdmChildCommand(idmo.IDMObject, (roomObjectNew.SanitaryObject as IDMObjectData).IDMObject));
            cmd.Insert(new AddRoomObjectCommand(roomObjectNew, connectorNew).InvokeWithUndo(true));
            cmd.Insert(new MoveRoomObjectToGroupCommand(roomObjectNew, _roomObject.Group).InvokeWithUndo(true));
        }

    }

}
