/*
 * Applies a chosen sanitary object to a cabinet room object, rebuilds the plinths around it, and
 * bundles every sub-command it runs into one undoable result. DoCommand reads the IDM data of both
 * the cabinet and the new object and looks for a sink child under the cabinet with GetSink. It
 * then either retargets a cabinet in the cabinet's group through SetProxyOriginalCommand or equips
 * the cabinet itself. Finally it creates a plinth for the cabinet and for the first panel or
 * variant attached on each side.
 */
namespace ApertureCommands;

using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary.IDM.Helpers;

public class PlaceSanitaryObjectCommand : Command {
    private RoomObject _roomObject;
    private ISanitary _sanitary;
    private IDMSinkObject _idmSink;

    public PlaceSanitaryObjectCommand(
        string description,
        RoomObject cabinet,
        ISanitary objectData,
        IDMSinkObject idmSink = null) : base(description) {
        _roomObject = cabinet;
        _sanitary = objectData;
        _idmSink = idmSink;
    }

    protected override Command DoCommand() {
        // Collects the undo of each sub-command run below, so that returning it lets one undo step
        // reverse all of them.
        var commandResultRoomObject = new UndoCumulativeCommand(this);

        var cabinetData = _roomObject?.SanitaryObject?.GetIDMObjectData();
        if (cabinetData == null) return DoNothing;

        var objectData = _sanitary?.GetIDMObjectData();
        if (objectData == null) return DoNothing;

        // The cabinet's existing sink child, or null; it gates the group search and later decides
        // whether the cabinet's geometry is invalidated.
        var newIdmSink = GetSink(cabinetData.IDMObject);
        var notFound = false;

        // The new object goes to a group member only when there is both a group and an existing
        // sink. The first member whose IDM base type is TK_CABINET gets its proxy original
        // replaced, and the loop stops there, so at most one member changes.
        if (_roomObject.Group != null && newIdmSink != null) {
            foreach (var roomObj in _roomObject.Group.RoomObjects) {
                var idmObject = roomObj.SanitaryObject?.GetIDMObjectData();
                if (idmObject == null) continue;

                if (idmObject.IDMObject.BaseType == IDMTypeKeys.TK_CABINET) {
                    var command = new SetProxyOriginalCommand(roomObj, objectData.IDMObject, false).InvokeWithUndo();
                    commandResultRoomObject.Add(command);
                    notFound = true;
                    break;
                }
            }
        }

        var roomProxies = new List<IDMEquipmentProxy>();

        // Runs when no group member was retargeted, including when the group or the sink is
        // missing; here the cabinet itself receives the object.
        if (!notFound) {
            Description = CommandsStrings.CREATE_ROOM_OBJECT;

            if (cabinetData.IDMObject.TypeKey.TK_EQUIPMENTS == null)
                cabinetData.IDMObject.TypeKey.TK_EQUIPMENTS = new List<IDMTkEquipment>();

            // A cabinet with none of the four listed equipment types gets a TE_CABINET equipment
            // entry and a new IDMSinkObject built from the cabinet, the new object and the
            // constructor's optional sink. Otherwise the existing sink, if any, is used as the
            // plinth proxy.
            if (!cabinetData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes> {
                    IDMEquipmentTypes.TE_WASHBASIN,
                    IDMEquipmentTypes.TE_BATHTUB,
                    IDMEquipmentTypes.TE_CABINET,
                    IDMEquipmentTypes.TE_SINK
                })) {
                var eqSink = new IDMTkEquipment {
                    TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.TE_CABINET
                };
                cabinetData.IDMObject.TypeKey.TK_EQUIPMENTS.Add(eqSink);

                var sinkProxy = new IDMSinkObject(cabinetData.IDMObject, objectData.IDMObject, _idmSink);
                roomProxies.Add(sinkProxy);
            }
            else {
                if (newIdmSink != null)
                    roomProxies.Add(newIdmSink);
            }

            // Without an existing sink, the cached 3D object and geometry are dropped and a
            // geometry change is signalled.
            if (newIdmSink == null) {
                _roomObject.InvalidateObject3D();
                _roomObject.SanitaryObject?.ClearCachedGeometry();
                ChangeManager.Invalidate(_roomObject, ChangeAspect.GEOMETRY);
            }
        }

        // Also runs after a group member was retargeted, in which case roomProxies is empty.
        var command2 = new CreatePlinthCommand(_roomObject, roomProxies).InvokeWithUndo();
        commandResultRoomObject.Insert(command2);

        // Only the first panel or variant on each side gets its plinth recreated, with no proxies;
        // a null side list skips that side.
        var connectedToRightSideObjectsIsPanel = cabinetData.IDMObject.ConnectedToRightSideObjects?.FirstOrDefault(x =>
            x.BaseType == IDMTypeKeys.TK_VARIANT || x.BaseType == IDMTypeKeys.TK_PANEL);
        if (connectedToRightSideObjectsIsPanel != null) {
            var roomPanel = IDMUtils.GetRoomObjectByIdmObject(connectedToRightSideObjectsIsPanel);
            commandResultRoomObject.Insert(new CreatePlinthCommand(roomPanel, null).InvokeWithUndo());
        }

        var connectedToLeftSideObjectsIsPanel = cabinetData.IDMObject.ConnectedToLeftSideObjects?.FirstOrDefault(x =>
            x.BaseType == IDMTypeKeys.TK_VARIANT || x.BaseType == IDMTypeKeys.TK_PANEL);
        if (connectedToLeftSideObjectsIsPanel != null) {
            var roomPanel = IDMUtils.GetRoomObjectByIdmObject(connectedToLeftSideObjectsIsPanel);
            commandResultRoomObject.Insert(new CreatePlinthCommand(roomPanel, null).InvokeWithUndo());
        }

        return commandResultRoomObject;
    }

    /// <summary>
    /// Returns the first direct child that is an IDMSinkObject, or null; deeper descendants are not
    /// searched.
    /// </summary>
    private IDMSinkObject GetSink(IDMObject idmObject) {
        foreach (var child in idmObject.Children) {
            if (child is IDMSinkObject sinkObject)
                return sinkObject;
        }

        return null;
    }
}
