/*
 * Replaces a sanitary object already placed in a room with a matching new one, and tells in
 * advance whether such a replacement is possible. Matching runs in two steps. GetEquipmentCategory
 * reduces an IDM object to one category, and IsSameSanitaryObject compares a room object against
 * the new object's base type and that category; GetSameSanitaryObject returns the first match in
 * the room. DoCommand prefers the cabinet given to the constructor when it matches. Bathtubs,
 * cabinets, toilets and urinals with a sanitary room object in the match's group go to a dedicated
 * command; otherwise the match's proxy original is swapped and the match is selected.
 */
namespace ApertureCommands;

using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Command;

public class ReplaceSanitaryObjectCommand : RoomCommandBase3 {
    /// <summary>
    /// Lazily filled list of the installation keys that mark a shower as separate or without an
    /// arm, shared by all instances through GetSeparateShowerKeys.
    /// </summary>
    private static List<IDMInstallationInformationKey> _installationInfoKeys;

    public ReplaceSanitaryObjectCommand(RoomObject roomObject, List<RoomObject> skipObjects = null) : base(CommandsStrings.CREATE_ROOM_OBJECT) {
        // Both checks throw before anything is stored. A missing object or sanitary object gives
        // ArgumentNullException, and any database type other than ARCHITECT_BASIC_SANITARY_OBJECT
        // gives ArgumentException.
        if (roomObject == null || roomObject.SanitaryObject == null) throw new ArgumentNullException(nameof(roomObject));

        if (roomObject.SanitaryObject.DatabaseType != SanitaryDatabaseTypes.ARCHITECT_BASIC_SANITARY_OBJECT) throw new ArgumentException(nameof(roomObject));

        // Stores a deep clone rather than the passed object; DoCommand reads the new IDM data from
        // this copy.
        RoomObject = (RoomObject)roomObject.DeepClone();
        m_skipObjects = skipObjects;
    }

    /// <summary>
    /// Runs the validating constructor with no skip list, then records a cabinet that DoCommand
    /// tries before searching the room.
    /// </summary>
    public ReplaceSanitaryObjectCommand(RoomObject roomObject, RoomObject cabinet) : this(roomObject) {
        Cabinet = cabinet;
    }

    private RoomObject RoomObject { get; set; }

    private RoomObject Cabinet { get; set; }

    private List<RoomObject> m_skipObjects { get; set; }

    /// <summary>
    /// Applies the same checks as DoCommand without changing anything. It returns false for a
    /// missing room, for a non-IDM object, for a TE_NONE category that is not an individual
    /// container, or when no room object matches.
    /// </summary>
    public static bool CanReplaceInRoom(Room room, RoomObject roomObject, List<RoomObject> skipObjects = null) {
        if (room == null) return false;

        var idmObject = GetIdmObject(roomObject);
        if (idmObject == null) return false;

        var equipmentType = GetEquipmentCategory(idmObject);
        if (equipmentType == IDMEquipmentTypes.TE_NONE && idmObject.BaseType != IDMTypeKeys.TK_INDIVIDUAL_CONTAINER)
            return false;

        return GetSameSanitaryObject(room, idmObject, skipObjects) != null;
    }

    /// <summary>
    /// Linear scan in room order where the first non-skipped match wins; with two matching toilets,
    /// the earlier one in RoomObjects is returned.
    /// </summary>
    private static RoomObject GetSameSanitaryObject(Room room, IDMObject idmObject, List<RoomObject> skipObjects = null) {
        var equipmentType = GetEquipmentCategory(idmObject);

        foreach (var roomObject in room.RoomObjects) {
            if (skipObjects != null && skipObjects.Contains(roomObject)) continue;

            if (IsSameSanitaryObject(roomObject, idmObject, equipmentType))
                return roomObject;
        }

        return null;
    }

    /// <summary>
    /// A candidate must be IDM data with the same base type and must be an IDMEquipmentProxy;
    /// individual containers then match without any equipment check.
    /// </summary>
    private static bool IsSameSanitaryObject(RoomObject roomObject, IDMObject idmObject, IDMEquipmentTypes equipmentType) {
        var currentIdmObject = GetIdmObject(roomObject);
        if (currentIdmObject == null) return false;

        var isSameType = currentIdmObject.BaseType == idmObject.BaseType;

        if (!isSameType) return false;

        var isEquipmentProxy = currentIdmObject is IDMEquipmentProxy;
        if (!isEquipmentProxy) return false;

        if (currentIdmObject.BaseType == IDMTypeKeys.TK_INDIVIDUAL_CONTAINER) return true;

        // A shower also matches a candidate that has a shower cubicle. A shower candidate carrying
        // any separate-shower key never matches, while one with no keys passes at once.
        if (currentIdmObject.HasEquipment(equipmentType) ||
            (equipmentType == IDMEquipmentTypes.TE_SHOWER &&
             currentIdmObject.HasEquipment(IDMEquipmentTypes.TE_SHOWER_CUBICLE))) {
            if (equipmentType == IDMEquipmentTypes.TE_SHOWER) {
                if (currentIdmObject.InstallationInformationKeys.Count == 0) return true;

                foreach (var installationInformationKey in currentIdmObject.InstallationInformationKeys)
                    if (GetSeparateShowerKeys().Contains(installationInformationKey))
                        return false;
            }

            return true;
        }

        // A candidate lacking the equipment can still match when its own category is equal; for
        // example, two cabinets without recognised equipment both yield TE_CABINET.
        return GetEquipmentCategory(currentIdmObject) == equipmentType;
    }

    /// <summary>
    /// The first equipment type in list order that the loop recognises decides the category and
    /// ends the scan, and unrecognised types are skipped. For example, [TE_WHIRLBATH, TE_SHOWER]
    /// yields TE_BATHTUB, while a list of only unrecognised types falls through to the base-type
    /// check.
    /// </summary>
    internal static IDMEquipmentTypes GetEquipmentCategory(IDMObject idmObject) {
        foreach (var equipmentType in idmObject.EquipmentTypes) {
            if (equipmentType == IDMEquipmentTypes.TE_TOILET || equipmentType == IDMEquipmentTypes.TE_TOILET_AND_SIDEWALL)
                return IDMEquipmentTypes.TE_TOILET;

            if (equipmentType == IDMEquipmentTypes.TE_URINAL) return equipmentType;
            // Custom equipment counts only when its usage is marked undetermined; otherwise the
            // result is TE_NONE even if later types would have matched.
            if (equipmentType == IDMEquipmentTypes.TE_CUSTOM_EQUIPMENT) {
                if (!idmObject.InstallationInformationKeys
                        .Contains(IDMInstallationInformationKey.KI_COMMON_USAGE_UNDETERMINED))
                    return IDMEquipmentTypes.TE_NONE;

                return equipmentType;
            }

            if (equipmentType == IDMEquipmentTypes.TE_SINK) return equipmentType;
            if (equipmentType == IDMEquipmentTypes.TE_BATHTUB || equipmentType == IDMEquipmentTypes.TE_WHIRLBATH)
                return IDMEquipmentTypes.TE_BATHTUB;

            // A shower tagged with a separate-shower key yields TE_NONE, so CanReplaceInRoom and
            // DoCommand reject it unless its base type is an individual container.
            if (equipmentType != IDMEquipmentTypes.TE_SHOWER) continue;
            if (idmObject.InstallationInformationKeys.Contains(IDMInstallationInformationKey.KI_SEPARATE_SHOWER) ||
                idmObject.InstallationInformationKeys.Contains(IDMInstallationInformationKey.KI_WITHOUT_SHOWER_ARM) ||
                idmObject.InstallationInformationKeys
                    .Contains(IDMInstallationInformationKey.KI_WITHOUT_SHOWER_ARM_SHOWERHEADER_NOT_DIRECTLY_MOUNTED) ||
                idmObject.InstallationInformationKeys.Contains(IDMInstallationInformationKey.KI_WITHOUT_SHOWER_ARM_SLOTER))
                return IDMEquipmentTypes.TE_NONE;

            return equipmentType;
        }

        // TE_CABINET comes only from the base type, so it applies only when no recognised
        // equipment type was found.
        if (idmObject.BaseType == IDMTypeKeys.TK_CABINET) return IDMEquipmentTypes.TE_CABINET;

        return IDMEquipmentTypes.TE_NONE;
    }

    private static List<IDMInstallationInformationKey> GetSeparateShowerKeys() {
        return _installationInfoKeys ??= new List<IDMInstallationInformationKey> {
            IDMInstallationInformationKey.KI_SEPARATE_SHOWER,
            IDMInstallationInformationKey.KI_WITHOUT_SHOWER_ARM,
            IDMInstallationInformationKey.KI_WITHOUT_SHOWER_ARM_SHOWERHEADER_NOT_DIRECTLY_MOUNTED,
            IDMInstallationInformationKey.KI_WITHOUT_SHOWER_ARM_SLOTER
        };
    }

    /// <summary>
    /// Returns null unless the room object holds a sanitary object of the architect basic database
    /// type that is also IDMObjectData. DoCommand and SetProxyOriginalCommand both stop on this
    /// null.
    /// </summary>
    internal static IDMObject GetIdmObject(RoomObject roomObject) {
        if (roomObject?.SanitaryObject == null) return null;

        if (roomObject.SanitaryObject.DatabaseType != SanitaryDatabaseTypes.ARCHITECT_BASIC_SANITARY_OBJECT)
            return null;

        if (roomObject.SanitaryObject is not IDMObjectData nativeIdmData)
            return null;

        return nativeIdmData.IDMObject;
    }

    protected override Command DoCommand() {
        if (EffectiveRoom == null) return DoNothing;

        var idmObject = GetIdmObject(RoomObject);
        if (idmObject == null) return DoNothing;

        var equipmentType = GetEquipmentCategory(idmObject);
        if (equipmentType == IDMEquipmentTypes.TE_NONE && idmObject.BaseType != IDMTypeKeys.TK_INDIVIDUAL_CONTAINER)
            return DoNothing;

        // The constructor's cabinet is used only if it matches; otherwise the room is searched,
        // honouring the skip list.
        var sameRoomObject = Cabinet != null && IsSameSanitaryObject(Cabinet, idmObject, equipmentType)
            ? Cabinet
            : GetSameSanitaryObject(EffectiveRoom, idmObject, m_skipObjects);
        if (sameRoomObject == null) return DoNothing;

        var result = new UndoCumulativeCommand(this);

        // For bathtubs, cabinets, toilets and urinals, a sanitary room object found in the match's
        // group under its IDM parent takes over. The matching dedicated command runs and its undo
        // is returned at once, so no proxy swap or selection happens and result stays unused.
        if (equipmentType == IDMEquipmentTypes.TE_BATHTUB) {
            var existing = CabinetPlacementBase.FindSanitaryRoomObject(sameRoomObject.Group, sameRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject?.Parent);
            if (existing != null)
                return new CreateWashbasinCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, existing, RoomObject.SanitaryObject).InvokeWithUndo();
        }

        if (equipmentType == IDMEquipmentTypes.TE_CABINET) {
            var existing = CabinetPlacementBase.FindSanitaryRoomObject(sameRoomObject.Group, sameRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject?.Parent);
            if (existing != null)
                return new PlaceSanitaryObjectCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, existing, RoomObject.SanitaryObject, null).InvokeWithUndo();
        }

        if (equipmentType == IDMEquipmentTypes.TE_TOILET) {
            var existing = CabinetPlacementBase.FindSanitaryRoomObject(sameRoomObject.Group, sameRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject?.Parent);
            if (existing != null)
                return new CreateOvenCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, existing, RoomObject.SanitaryObject, null).InvokeWithUndo();
        }

        if (equipmentType == IDMEquipmentTypes.TE_URINAL) {
            var existing = CabinetPlacementBase.FindSanitaryRoomObject(sameRoomObject.Group, sameRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject?.Parent);
            if (existing != null)
                return new CreateMicrowaveCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, existing, RoomObject.SanitaryObject, null).InvokeWithUndo();
        }

        // Used for every other case, including when no such sanitary object exists: the match's
        // proxy is pointed at the new IDM object, then the match is selected, and both undos go
        // into result.
        result.Add(new SetProxyOriginalCommand(sameRoomObject, idmObject, false).InvokeWithUndo());
        result.Add(new PointerSelectCommand(sameRoomObject).InvokeWithUndo());
        return result;
    }
}
