/*
 * Builds an undoable command that puts an under-sink microwave into a room object's sanitary data,
 * then runs a plinth command over the affected equipment. The existing object may already have a
 * microwave child and be grouped. In that case the first sink cabinet in the group carrying
 * MicrowaveUnderSink equipment is re-pointed at the new object through SetProxyOriginalCommand.
 * Otherwise one of two things happens. If the entry is missing, a MicrowaveUnderSink entry is
 * added to the type key's equipment list together with a new IDMMicrowaveObject built from both
 * objects. If the entry is present, the existing microwave child is reused.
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
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public class CreateMicrowaveCommand : Priteza.Framework.Command.Command
    {
        RoomObject _roomObject;
        Priteza.Datamodel.Architect.SanitaryObjects.ISanitary _newSanitaryObject;
        /// <summary>
        /// Optional, null by default; handed unchanged to the IDMMicrowaveObject constructor when a
        /// new microwave proxy is built.
        /// </summary>
        IDMMicrowaveObject _microwaveObject = null;

        public CreateMicrowaveCommand(string desc, RoomObject ro, Priteza.Datamodel.Architect.SanitaryObjects.ISanitary newSanitaryObject, IDMMicrowaveObject microwaveObject = null) : base(desc)
        {
            _roomObject = ro;
            _newSanitaryObject = newSanitaryObject;
            _microwaveObject = microwaveObject;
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

            IDMMicrowaveObject existingMicrowaveOnTheSameLine = GetMicrowave(idmo.IDMObject);
            bool foundMicrowaveObject = false;
            List<IDMEquipmentProxy> eqps = new List<IDMEquipmentProxy>();
            // The group scan runs only when a group and a microwave child both exist; otherwise it
            // is skipped.
            if (_roomObject.Group != null && existingMicrowaveOnTheSameLine != null)
            {
                foreach (var other in _roomObject.Group.RoomObjects)
                {
                    IDMObjectData idmoOther = other.SanitaryObject?.GetIDMObjectData();
                    // The cabinet must have the sink-cabinet base type and already carry
                    // MicrowaveUnderSink equipment; only the first such cabinet is used.
                    if (idmoOther != null && idmoOther.IDMObject.BaseType == IDMTypeKeys.KeySinkCabinet && idmoOther.IDMObject.HasEquipment(IDMEquipmentTypes.MicrowaveUnderSink))
                    {
                        cmd.Add(new SetProxyOriginalCommand(other, idmoNew.IDMObject, false).InvokeWithUndo(true));
                        foundMicrowaveObject = true;
                        break;
                    }
                }
            }

            // Also reached when the group holds no matching cabinet; the description then switches
            // to the create-room-object text.
            if (foundMicrowaveObject == false)
            {
                Description = DralaVan.CommandsStrings.CREATE_ROOM_OBJECT;
                if (idmo.IDMObject.TypeKey.TK_EQUIPMENTS == null)
                {
                    idmo.IDMObject.TypeKey.TK_EQUIPMENTS = new List<IDMTkEquipment>();
                }

                // Guards against duplicates. For example, an empty equipment list gains one entry
                // with TK_EQUIPMENT_NO = (uint)MicrowaveUnderSink and a new microwave proxy is
                // queued. Running again on the same data finds that entry and skips this block.
                if (idmo.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>() { IDMEquipmentTypes.MicrowaveUnderSink }) == false)
                {
                    var eq = new IDMTkEquipment()
                    {
                        TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.MicrowaveUnderSink
                    };
                    idmo.IDMObject.TypeKey.TK_EQUIPMENTS.Add(eq);

                    IDMMicrowaveObject mw = new IDMMicrowaveObject(idmo.IDMObject, idmoNew.IDMObject, _microwaveObject);
                    eqps.Add(mw);
                }
                else if (existingMicrowaveOnTheSameLine != null)
                {
                    // Entry already present: the existing microwave child is reused if there is
                    // one; otherwise eqps stays empty.
                    eqps.Add(existingMicrowaveOnTheSameLine);
                }

                // With no microwave child before this call, the 3D object, cached geometry and
                // RoomObject change aspect are invalidated so they are rebuilt from the changed
                // equipment data.
                if (existingMicrowaveOnTheSameLine == null)
                {
                    _roomObject.InvalidateObject3D();
                    _roomObject.SanitaryObject?.ClearCachedGeometry();
                    ChangeManager.Invalidate(_roomObject, ChangeAspect.RoomObject);
                }
            }

            // CreatePlinthCommand receives the collected proxies; after a re-point the list is
            // empty.
            cmd.Insert(new CreatePlinthCommand(_roomObject, eqps).InvokeWithUndo(true));

            return cmd;
        }

        IDMMicrowaveObject GetMicrowave(IDMObject parent)
        {
            // Returns the first IDMMicrowaveObject in Children order, or null.
            foreach (IDMObject child in parent.Children)
            {
                if (child is IDMMicrowaveObject)
                    return (IDMMicrowaveObject)child;
            }
            return null;
        }

    }

}
