/*
 * Points the equipment proxy of a room object at a different original IDM object and returns a
 * command of the same type that restores the previous original, which acts as the undo.
 */
namespace ApertureCommands;

using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

public class SetProxyOriginalCommand : RoomCommandBase3 {
    private RoomObject _roomObject;
    private IDMObject _idmObject;
    private bool _isIndividualContainer;

    public SetProxyOriginalCommand(RoomObject roomObject,
        IDMObject idmObject,
        bool isIndividualContainer = false
    ) : base(CommandsStrings.CREATE_ROOM_OBJECT) {
        _roomObject = roomObject;
        _idmObject = idmObject;
        _isIndividualContainer = isIndividualContainer;
    }

    protected override Command DoCommand() {
        var duplicatedObject = ReplaceSanitaryObjectCommand.GetIdmObject(_roomObject);
        var proxy = duplicatedObject as IDMEquipmentProxy;
        // Room objects whose IDM data is missing or is not an IDMEquipmentProxy are left
        // untouched.
        if (proxy == null) return DoNothing;

        // The previous original is read before the swap so the returned undo can restore it; the
        // order number is refreshed after the swap.
        var originalIdmObject = proxy.OriginalIDMObject;
        proxy.OriginalIDMObject = _idmObject;

        _roomObject.RefreshOrederNumber();

        // Only when the flag is set and the object is an individual container are its bitmap, 3D
        // object, pin sockets and cached geometry discarded.
        if (_isIndividualContainer && duplicatedObject.BaseType == IDMTypeKeys.TK_INDIVIDUAL_CONTAINER) {
            _roomObject.InvalidateBitmap();
            _roomObject.InvalidateObject3D();
            _roomObject.ClearPinSockets();
            _roomObject.SanitaryObject.ClearCachedGeometry();
            ChangeManager.Invalidate(_roomObject, ChangeAspect.GEOMETRY);
        }

        // The undo always passes false, so undoing never repeats the invalidation above.
        return new SetProxyOriginalCommand(_roomObject, originalIdmObject, false);
    }
}
