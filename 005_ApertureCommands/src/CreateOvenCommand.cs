/*
 * Builds an undoable command that fits an under-sink oven into a room object's sanitary data and
 * finishes with a plinth command. Both the existing room object and the new sanitary object must
 * yield IDM data, else Command.DoNothing is returned. A grouped object that already has an oven
 * child causes the first sink cabinet in its group with OvenUnderSink equipment to be re-pointed
 * at the new object. Without such a cabinet, a missing OvenUnderSink entry is added together with
 * a new IDMOvenObject, or the existing oven child is reused. The collected proxies go to
 * CreatePlinthCommand.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public class CreateOvenCommand : Priteza.Framework.Command.Command
    {
        RoomObject _roomObject;
        Priteza.Datamodel.Architect.SanitaryObjects.ISanitary _newSanitaryObject;
        /// <summary>
        /// Optional oven, null by default, passed only to the IDMOvenObject constructor.
        /// </summary>
        IDMOvenObject _ovenObject = null;
        
        public CreateOvenCommand(string desc, RoomObject ro, Priteza.Datamodel.Architect.SanitaryObjects.ISanitary newSanitaryObject, IDMOvenObject ovenObject = null) : base(desc)
        {
            _roomObject = ro;
            _newSanitaryObject = newSanitaryObject;
            _ovenObject = ovenObject;
        }

        protected override Priteza.Framework.Command.Command DoCommand()
        {
            var cmd = new UndoCumulativeCommand(this);
            IDMObjectData idmo = _roomObject?.SanitaryObject?.GetIDMObjectData();
            if (idmo == null)
                return Command.DoNothing;

            IDMObjectData idmoNew = _newSanitaryObject?.GetIDMObjectData();
            if (idmoNew == null)
                return Command.DoNothing;
            
            IDMOvenObject existingOvenOnTheSameLine = GetOvenObject(idmo.IDMObject);
            bool foundOvenObject = false;
            List<IDMEquipmentProxy> eqps = new List<IDMEquipmentProxy>();
            // The scan runs only when both a group and an oven child exist.
            if (_roomObject.Group != null && existingOvenOnTheSameLine != null)
            {
                foreach (var other in _roomObject.Group.RoomObjects)
                {
                    IDMObjectData idmoOther = other.SanitaryObject?.GetIDMObjectData();
                    // The cabinet needs the sink-cabinet base type and existing OvenUnderSink
                    // equipment; the loop stops at the first such cabinet.
                    if (idmoOther != null && idmoOther.IDMObject.BaseType == IDMTypeKeys.KeySinkCabinet && idmoOther.IDMObject.HasEquipment(IDMEquipmentTypes.OvenUnderSink))
                    {
                        cmd.Add(new SetProxyOriginalCommand(other, idmoNew.IDMObject, false).InvokeWithUndo(true));
                        foundOvenObject = true;
                        break;
                    }
                }
            }
            
            // Also reached when the group holds no matching cabinet; the description then changes
            // to the create-room-object text.
            if (foundOvenObject == false)
            {
                Description = DralaVan.CommandsStrings.CREATE_ROOM_OBJECT;
                if (idmo.IDMObject.TypeKey.TK_EQUIPMENTS == null)
                {
                    idmo.IDMObject.TypeKey.TK_EQUIPMENTS = new List<IDMTkEquipment>();
                }

                // Guards against duplicates. For example, an empty list gains one entry with
                // TK_EQUIPMENT_NO = (uint)OvenUnderSink plus a new oven proxy. Rerunning finds the
                // entry and falls to the else branch instead.
                if (idmo.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>() { IDMEquipmentTypes.OvenUnderSink }) == false)
                {
                    var eq = new IDMTkEquipment()
                    {
                        TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.OvenUnderSink
                    };
                    idmo.IDMObject.TypeKey.TK_EQUIPMENTS.Add(eq);

                    IDMOvenObject oven = new IDMOvenObject(idmo.IDMObject, idmoNew.IDMObject, _ovenObject);
                    eqps.Add(oven);
                }
                else if (existingOvenOnTheSameLine != null)
                {
                    // Entry already present: the existing oven child, if any, is the only proxy
                    // passed on.
                    eqps.Add(existingOvenOnTheSameLine);
                }

                // Invalidation runs only when there was no oven child before this call, and covers
                // the 3D object, the cached geometry and the RoomObject change aspect.
                if (existingOvenOnTheSameLine == null)
                {
                    _roomObject.InvalidateObject3D();
                    _roomObject.SanitaryObject?.ClearCachedGeometry();
                    ChangeManager.Invalidate(_roomObject, ChangeAspect.RoomObject);
                }
            }

            // Runs on every path past the null checks; eqps is empty after a re-point.
            cmd.Insert(new CreatePlinthCommand(_roomObject, eqps).InvokeWithUndo(true));

            return cmd;
        }

        IDMOvenObject GetOvenObject(IDMObject parent)
        {
            // Returns the first IDMOvenObject in Children order, or null; Children must be
            // non-null for the foreach.
            foreach (IDMObject child in parent.Children)
            {
                if (child is IDMOvenObject)
                    return (IDMOvenObject)child;
            }
            return null;
        }

    }

}
